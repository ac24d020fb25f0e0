<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.EditPrinterInfoModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Job log times</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Job log times</h2>
<% using (Html.BeginForm("SavePrinterAccessControl", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="Save" />
<% } %>
</asp:Content>
