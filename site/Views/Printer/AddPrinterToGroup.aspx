<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.AddPrinterToGroupModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Add printers to group</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Add printers to group</h2>
<% using (Html.BeginForm("AddPrinterToGroup", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="AddPrinterToGroup" />
<% } %>
</asp:Content>
