<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.DocAccessControlModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">AddDocAccessControll</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>AddDocAccessControll</h2>
<% Html.RenderPartial("ModelForm", Model); %>
</asp:Content>
