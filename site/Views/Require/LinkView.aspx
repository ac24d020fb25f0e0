<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Link</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Link</h2>
<p>function: <span id="function"><%: TempData["function"] %></span></p>
<p>viewId: <span id="viewId"><%: TempData["viewId"] %></span></p>
</asp:Content>
