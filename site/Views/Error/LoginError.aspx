<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Log on error</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Log on error</h2>
<p id="errorMessage">Log on failed or the session has ended.</p>
<p><%= Html.ActionLink("Log on", "Index", "Account") %></p>
</asp:Content>
