<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.UserAccessControlModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">EditUserToRoleAccessControll</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>EditUserToRoleAccessControll</h2>
<% using (Html.BeginForm("GetUserName", "Printer", FormMethod.Post)) { %>
<label>userID <input type="text" name="userID" /></label>
<input type="submit" value="GetUserName" />
<% } %>
<% using (Html.BeginForm("GetUser", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Users" />
<% } %>
<% using (Html.BeginForm("GetComputerName", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Computers" />
<% } %>
<% using (Html.BeginForm("GetComputerUserName", "Printer", FormMethod.Post)) { %>
<label>computerName <input type="text" name="computerName" /></label>
<input type="submit" value="GetComputerUserName" />
<% } %>
<% using (Html.BeginForm("IsDoMainExistX", "Printer", FormMethod.Post)) { %>
<input type="submit" value="Domain" />
<% } %>
<% using (Html.BeginForm("GetCSVFile", "Printer", FormMethod.Post, new { enctype = "multipart/form-data" })) { %>
<input type="file" name="file" />
<input type="submit" value="CSV" />
<% } %>
</asp:Content>
