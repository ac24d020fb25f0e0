<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Log on</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Log on</h2>
<p id="message"><%: ViewData["Message"] %></p>
<p id="logOnFlag"><%: Session["LogOnFlag"] %></p>
<% var user = Session["User"] as Ralmevex.Valronia.Biz.Common.User.IUser; %>
<p id="user"><%: user == null ? string.Empty : user.GetUserName() %></p>
<p id="dbSizeExceed"><%: Session["dbSizeExceed"] %></p>
<% using (Html.BeginForm("Index", "Account", FormMethod.Post)) { %>
<label>UserName <%= Html.TextBox("UserName") %></label>
<label>Password <%= Html.Password("Password") %></label>
<input type="submit" value="Log on" />
<% } %>
<p><%= Html.ActionLink("Top", "Top", "Account") %></p>
</asp:Content>
