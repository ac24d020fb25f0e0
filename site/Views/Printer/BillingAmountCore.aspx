<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage<Ralmevex.Valronia.Gui.Models.FormulaModel>" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Cost formula</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Cost formula</h2>
<% using (Html.BeginForm("AddAmount", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="AddAmount" />
<% } %>
<% using (Html.BeginForm("UpdateAmount", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="UpdateAmount" />
<% } %>
<% using (Html.BeginForm("DeleteAmount", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="DeleteAmount" />
<% } %>
<% using (Html.BeginForm("BeltAutoCalculate", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="BeltAutoCalculate" />
<% } %>
<% using (Html.BeginForm("DrumAutoCalculate", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="DrumAutoCalculate" />
<% } %>
<% using (Html.BeginForm("TonerAutoCalculate", "Printer", FormMethod.Post)) { %>
<% Html.RenderPartial("ModelForm", Model); %>
<input type="submit" value="TonerAutoCalculate" />
<% } %>
</asp:Content>
