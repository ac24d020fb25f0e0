<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.AddPrinterGroupMapModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Add group map</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Add group map</h2>
<% using (Html.BeginForm("PrinterGroupMapAdd", "Printer", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="file" name="file" />
<input type="submit" value="Upload" />
<% } %>
</asp:Content>
