<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.DebugAcessControlMode>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Access control debug</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Access control debug</h2>
<% using (Html.BeginForm("GetDebugData", "Debug", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="GetDebugData" />
<% } %>
</asp:Content>
