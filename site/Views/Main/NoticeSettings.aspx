<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Notice settings</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Notice settings</h2>
<p><%= Html.ActionLink("Mail template", "MailTemplate", "Require") %></p>
<p><%= Html.ActionLink("Send mail", "SendMail", "Require") %></p>
</asp:Content>
