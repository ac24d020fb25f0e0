<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Options</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Options</h2>
<p><%= Html.ActionLink("Notice settings", "NoticeSettings", "Main") %></p>
<p><%= Html.ActionLink("Environment", "EnvironmentSetting", "Main") %></p>
<p><%= Html.ActionLink("Other settings", "OtherSetting", "Require") %></p>
<p><%= Html.ActionLink("AD search", "ADSearch", "Require") %></p>
<p><%= Html.ActionLink("Mail template", "MailTemplate", "Require") %></p>
</asp:Content>
