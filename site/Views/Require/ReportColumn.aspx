<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Report columns</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Report columns</h2>
<p>function: <span id="function"><%: TempData["function"] %></span></p>
<p><%= Html.ActionLink("Return", "ReturnPage", "Require") %></p>
</asp:Content>
