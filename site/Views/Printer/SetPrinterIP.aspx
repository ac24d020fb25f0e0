<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Set printer IP</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Set printer IP</h2>
<% using (Html.BeginForm("SaveSelectPrinterID", "Printer", FormMethod.Post)) { %>
<label>printerId <input type="text" name="printerId" /></label>
<input type="submit" value="Select" />
<% } %>
<p><%= Html.ActionLink("Printer list", "PrinterList", "Printer") %></p>
</asp:Content>
