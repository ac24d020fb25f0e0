<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Help</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Help</h2>
<p><%= Html.ActionLink("Version", "Version", "Help") %></p>
<p><%= Html.ActionLink("Printer list functions", "PrinterListFunction", "Reference") %></p>
<p><%= Html.ActionLink("Tools", "Index", "Tool") %></p>
</asp:Content>
