<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Environment</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Environment</h2>
<p>userName: <span id="userName"><%: TempData["userName"] %></span></p>
<p><%= Html.ActionLink("Server config", "ServerConfig", "Require") %></p>
<p><%= Html.ActionLink("Other settings", "OtherSetting", "Require") %></p>
</asp:Content>
