<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer search error</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer search error</h2>
<p id="errorMessage">No printer was found.</p>
<p><%= Html.ActionLink("Printers", "PrintersMain", "Main") %></p>
</asp:Content>
