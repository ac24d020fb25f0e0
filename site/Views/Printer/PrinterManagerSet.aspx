<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.EditPrinterInfoModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Printer settings</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Printer settings</h2>
<% using (Html.BeginForm("SavePrinterAccessControl", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Save" />
<% } %>
<% using (Html.BeginForm("ComparePrinterAccessControl", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Compare" />
<% } %>
<% using (Html.BeginForm("PrinterInfoSelcet", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Printer info" />
<% } %>
<% using (Html.BeginForm("RefreshRestriction", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Refresh" />
<% } %>
<% using (Html.BeginForm("SetPrinterPassWord", "Printer", FormMethod.Post)) { %>
<label>printerID <input type="text" name="printerID" /></label>
<label>passWord <input type="text" name="passWord" /></label>
<input type="submit" value="SetPrinterPassWord" />
<% } %>
<% using (Html.BeginForm("ComparePrinterServerID", "Printer", FormMethod.Post)) { %>
<label>printerID <input type="text" name="printerID" /></label>
<label>serverID <input type="text" name="serverID" /></label>
<input type="submit" value="ComparePrinterServerID" />
<% } %>
</asp:Content>
