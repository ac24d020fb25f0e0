<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer group edit</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer group edit</h2>
<p>function: <span id="function"><%: TempData["function"] %></span></p>
<p><%= Html.ActionLink("Printer group", "PrinterGroup", "Require") %></p>
</asp:Content>
