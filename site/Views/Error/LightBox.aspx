<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Error</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Error</h2>
<p id="errorMessage">The request could not be completed.</p>
<p><%= Html.ActionLink("Top", "Top", "Account") %></p>
</asp:Content>
