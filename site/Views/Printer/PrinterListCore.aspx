<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.PrinterListModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer status</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer status</h2>
<p>pagekind: <span id="pagekind"><%: TempData["pagekind"] %></span></p>
<p>HaveNoPrinter: <span id="HaveNoPrinter"><%: TempData["HaveNoPrinter"] %></span></p>
<% Html.RenderPartial("ModelForm", Model); %>
<div id="result"><%= Model.Result %></div>
<% using (Html.BeginForm("PrinterListRefresh", "Printer", FormMethod.Post)) { %>
<label>GroupId <input type="text" name="GroupId" /></label>
<label>ModelClass <input type="text" name="ModelClass" /></label>
<label>StatusCode <input type="text" name="StatusCode" /></label>
<label>ViewCode <input type="text" name="ViewCode" /></label>
<label>SortType <input type="text" name="SortType" /></label>
<input type="submit" value="Refresh" />
<% } %>
</asp:Content>
