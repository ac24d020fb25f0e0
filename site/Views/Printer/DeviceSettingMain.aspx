<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Device settings</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Device settings</h2>
<p><%= Html.ActionLink("Printer list", "PrinterList", "Printer") %></p>
<p><%= Html.ActionLink("Billing amount", "BillingAmount", "Printer") %></p>
<p><%= Html.ActionLink("Guest permission", "GuestPermisionSet", "Printer") %></p>
<% using (Html.BeginForm("NotifyPrinterTime", "Printer", FormMethod.Post)) { %>
<label>printerId <input type="text" name="printerId" /></label>
<input type="submit" value="NotifyPrinterTime" />
<% } %>
<% using (Html.BeginForm("GetJoblogAcquireStatus", "Printer", FormMethod.Post)) { %>
<label>printer <input type="text" name="printer" /></label>
<label>type <input type="text" name="type" /></label>
<input type="submit" value="GetJoblogAcquireStatus" />
<% } %>
<% using (Html.BeginForm("GetPrinterKakinVersion", "Printer", FormMethod.Post)) { %>
<label>printerID <input type="text" name="printerID" /></label>
<input type="submit" value="GetPrinterKakinVersion" />
<% } %>
<% using (Html.BeginForm("checkPrinterKakinVersion", "Printer", FormMethod.Post)) { %>
<label>printerIDs <input type="text" name="printerIDs" /></label>
<input type="submit" value="checkPrinterKakinVersion" />
<% } %>
<% using (Html.BeginForm("GetPrinterGroupMode", "Printer", FormMethod.Post)) { %>
<label>PrinterIDs <input type="text" name="PrinterIDs" /></label>
<input type="submit" value="GetPrinterGroupMode" />
<% } %>
<% using (Html.BeginForm("GetDisabledPrintRoleNameMsgFlag", "Printer", FormMethod.Post)) { %>
<label>PrinterIDs <input type="text" name="PrinterIDs" /></label>
<input type="submit" value="GetDisabledPrintRoleNameMsgFlag" />
<% } %>
</asp:Content>
