<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">valroNia</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>valroNia</h2>
<% var user = Session["User"] as Ralmevex.Valronia.Biz.Common.User.IUser; %>
<p id="logOn"><%: true.Equals(Session["LogOnFlag"]) ? "Logged on" : "Not logged on" %>: <%: user == null ? string.Empty : user.GetUserName() %></p>
<ul id="menu">
<li><%= Html.ActionLink("Printers", "PrintersMain", "Main") %></li>
<li><%= Html.ActionLink("Services", "ServicesMain", "Main") %></li>
<li><%= Html.ActionLink("Reports", "ReportsMain", "Main") %></li>
<li><%= Html.ActionLink("Options", "OptionsMain", "Main") %></li>
<li><%= Html.ActionLink("Help", "HelpMain", "Main") %></li>
</ul>
<p><%= Html.ActionLink("Log on", "Index", "Account") %></p>
<p><%= Html.ActionLink("Log off", "LogOff", "Account") %></p>
</asp:Content>
