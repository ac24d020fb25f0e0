<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Reports</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Reports</h2>
<p><%= Html.ActionLink("Reports", "ReportsShow", "Main") %></p>
<p><%= Html.ActionLink("Report columns", "ReportColumn", "Require") %></p>
</asp:Content>
