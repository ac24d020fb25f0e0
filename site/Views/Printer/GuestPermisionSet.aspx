<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Guest permission</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Guest permission</h2>
<% using (Html.BeginForm("SavePrinterGroupAccessControl", "Printer", FormMethod.Post)) { %>
<label>GroupId <input type="text" name="GroupId" /></label>
<label>GuestPermissionSettings <input type="text" name="GuestPermissionSettings" /></label>
<label>GuestPermissionEnable <input type="text" name="GuestPermissionEnable" /></label>
<input type="submit" value="Save" />
<% } %>
</asp:Content>
