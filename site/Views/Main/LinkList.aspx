<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Links</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Links</h2>
<p>title: <span id="title"><%: TempData["title"] %></span></p>
<p><%= Html.ActionLink("Top", "Top", "Account") %></p>
<p><%= Html.ActionLink("Printers", "PrintersMain", "Main") %></p>
<p><%= Html.ActionLink("Help", "HelpMain", "Main") %></p>
</asp:Content>
