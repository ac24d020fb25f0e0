<%@ Page Language="C#" MasterPageFile="~/Views/Shared/Site.Master" Inherits="System.Web.Mvc.ViewPage" %>
<asp:Content ID="TitleContent" ContentPlaceHolderID="TitleContent" runat="server">Billing amount</asp:Content>
<asp:Content ID="MainContent" ContentPlaceHolderID="MainContent" runat="server">
<h2>Billing amount</h2>
<p>costname: <span id="costname"><%: TempData["costname"] %></span></p>
<% Html.RenderAction("BillingAmountCore", "Printer", new { costname = TempData["costname"] }); %>
<% using (Html.BeginForm("AddAmountConfig", "Printer", FormMethod.Post)) { %>
<label>CostName <input type="text" name="CostName" /></label>
<input type="submit" value="Add" />
<% } %>
<% using (Html.BeginForm("UpdateAmountConfig", "Printer", FormMethod.Post)) { %>
<label>CostName <input type="text" name="CostName" /></label>
<input type="submit" value="Update" />
<% } %>
<% using (Html.BeginForm("DeleteAmountConfig", "Printer", FormMethod.Post)) { %>
<label>CostName <input type="text" name="CostName" /></label>
<input type="submit" value="Delete" />
<% } %>
<% using (Html.BeginForm("TonerUsageEdit", "Printer", FormMethod.Post)) { %>
<label>CostName <input type="text" name="CostName" /></label>
<input type="submit" value="Toner usage" />
<% } %>
<% using (Html.BeginForm("GetTonerLimit", "Printer", FormMethod.Get)) { %>
<label>printerid <input type="text" name="printerid" /></label>
<input type="submit" value="GetTonerLimit" />
<% } %>
<% using (Html.BeginForm("GetUserCost", "Printer", FormMethod.Post)) { %>
<label>userid <input type="text" name="userid" /></label>
<input type="submit" value="GetUserCost" />
<% } %>
<% using (Html.BeginForm("GetPrinterFormula", "Printer", FormMethod.Post)) { %>
<label>printer <input type="text" name="printer" /></label>
<input type="submit" value="GetPrinterFormula" />
<% } %>
</asp:Content>
