<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.PrinterListModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer list</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer list</h2>
<% if (Model == null) { Html.RenderAction("PrinterListCore", "Printer"); } else { %>
<% Html.RenderPartial("ModelForm", Model); %>
<div id="result"><%= Model.Result %></div>
<% } %>
<% using (Html.BeginForm("PrinterListRefresh", "Printer", FormMethod.Post)) { %>
<label>GroupId <input type="text" name="GroupId" /></label>
<label>ModelClass <input type="text" name="ModelClass" /></label>
<label>StatusCode <input type="text" name="StatusCode" /></label>
<label>ViewCode <input type="text" name="ViewCode" /></label>
<label>SortType <input type="text" name="SortType" /></label>
<input type="submit" value="Refresh" />
<% } %>
<% using (Html.BeginForm("DeletePrinter", "Printer", FormMethod.Get)) { %>
<label>printerId <input type="text" name="printerId" /></label>
<label>groupId <input type="text" name="groupId" /></label>
<input type="submit" value="Delete printer" />
<% } %>
<% using (Html.BeginForm("DeletePrinterList", "Printer", FormMethod.Post)) { %>
<label>printerIdList <input type="text" name="printerIdList" /></label>
<label>userFlag <input type="text" name="userFlag" /></label>
<label>printerFlag <input type="text" name="printerFlag" /></label>
<input type="submit" value="Delete printers" />
<% } %>
<p><%= Html.ActionLink("Printer info", "PrinterInfo", "Printer") %></p>
<p><%= Html.ActionLink("Add printers to group", "AddPrinterToGroup", "Printer") %></p>
</asp:Content>
