<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Services</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Services</h2>
<p><%= Html.ActionLink("Discovery", "Discovery", "Require") %></p>
<p><%= Html.ActionLink("Setup", "SetupView", "Require") %></p>
<p><%= Html.ActionLink("Print", "PrintView", "Require") %></p>
<p><%= Html.ActionLink("Send mail", "SendMail", "Require") %></p>
<p><%= Html.ActionLink("Server config", "ServerConfig", "Require") %></p>
</asp:Content>
