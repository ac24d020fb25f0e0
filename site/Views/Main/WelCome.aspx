<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Welcome</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Welcome</h2>
<p><%= Html.ActionLink("Top", "Top", "Account") %></p>
<p><%= Html.ActionLink("Printers", "PrintersMain", "Main") %></p>
<p><%= Html.ActionLink("Help", "HelpMain", "Main") %></p>
</asp:Content>
