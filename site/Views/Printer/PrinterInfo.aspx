<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer info</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer info</h2>
<p>PrinterID: <span id="PrinterID"><%: TempData["PrinterID"] %></span></p>
<% using (Html.BeginForm("PrinterInfoSelcet", "Printer", FormMethod.Post)) { %><input type="hidden" name="PrinterID" value="<%: TempData["PrinterID"] %>" /><input type="submit" value="Printer info" /><% } %>
<% using (Html.BeginForm("RebootPrinter", "Printer", FormMethod.Post)) { %><input type="hidden" name="printerId" value="<%: TempData["PrinterID"] %>" /><input type="submit" value="Reboot" /><% } %>
<p><%= Html.ActionLink("Settings", "PrinterManagerSet", "Printer") %></p>
<p><%= Html.ActionLink("Job log times", "TimeOfGetJobLog", "Printer") %></p>
<p><%= Html.ActionLink("Restriction times", "TimeOfGetRestriction", "Printer") %></p>
</asp:Content>
