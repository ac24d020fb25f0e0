<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printers</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printers</h2>
<p><%= Html.ActionLink("Printer list", "PrinterList", "Printer") %></p>
<p><%= Html.ActionLink("Printer list (core)", "PrinterListCore", "Printer") %></p>
<p><%= Html.ActionLink("Billing amount", "BillingAmount", "Printer") %></p>
<p><%= Html.ActionLink("Device settings", "DeviceSettingMain", "Printer") %></p>
<p><%= Html.ActionLink("Customize", "Customize", "Printer", new { aggCode = "AllPrinterList" }, null) %></p>
<p><%= Html.ActionLink("Add group map", "PrinterGroupMapAdd", "Printer") %></p>
<p><%= Html.ActionLink("Set printer IP", "SetPrinterIP", "Printer") %></p>
<p><%= Html.ActionLink("Printer group", "PrinterGroup", "Require") %></p>
</asp:Content>
