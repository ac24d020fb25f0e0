<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Setup</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Setup</h2>
<p>function: <span id="function"><%: TempData["function"] %></span></p>
<p>actionName: <span id="actionName"><%: TempData["actionName"] %></span></p>
<p><%= Html.ActionLink("Return", "ReturnPage", "Require") %></p>
</asp:Content>
