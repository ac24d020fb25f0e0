<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.CustomizeModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Customize</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Customize</h2>
<% using (Html.BeginForm("SaveCustomize", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="SaveCustomize" />
<% } %>
</asp:Content>
