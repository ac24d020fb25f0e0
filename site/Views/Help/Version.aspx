<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Version</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Version</h2>
<p>edition: <span id="edition"><%: TempData["edition"] %></span></p>
<p>version: <span id="version"><%: TempData["version"] %></span></p>
<p>serverid: <span id="serverid"><%: TempData["serverid"] %></span></p>
</asp:Content>
