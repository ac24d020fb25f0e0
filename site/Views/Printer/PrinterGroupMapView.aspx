<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.PrinterGroupMapViewModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Group map</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Group map</h2>
<% if (!string.IsNullOrEmpty(Model.ImgSrc)) { %><img id="map" src="<%: Model.ImgSrc %>" alt="map" /><% } %>
<% using (Html.BeginForm("PrinterGroupMapView", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Save" />
<% } %>
</asp:Content>
