<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer list functions</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer list functions</h2>
<p><%= Html.ActionLink("Printer list", "PrinterList", "Printer") %></p>
<p><%= Html.ActionLink("Customize", "Customize", "Printer", new { aggCode = "AllPrinterList" }, null) %></p>
</asp:Content>
