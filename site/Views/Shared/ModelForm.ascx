<%@ Control Language="C#" Inherits="System.Web.Mvc.ViewUserControl" %>
<%@ Import Namespace="System.Reflection" %>
<%-- The fields of the model: simple values as inputs named like the property (so they bind on post), lists of choices as selects. --%>
<table class="model">
<% if (Model != null) {
       foreach (PropertyInfo p in Model.GetType().GetProperties()) {
           if (!p.CanRead || p.GetIndexParameters().Length > 0) { continue; }
           object value;
           try { value = p.GetValue(Model, null); } catch (Exception) { continue; }
           Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType; %>
  <tr>
    <th><%: p.Name %></th>
    <td>
    <% if (t == typeof(bool)) { %>
      <%= Html.CheckBox(p.Name, value != null && (bool)value) %>
    <% } else if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)) { %>
      <%= Html.TextBox(p.Name, value) %>
    <% } else if (value is IEnumerable<SelectListItem>) { %>
      <%= Html.DropDownList(p.Name, (IEnumerable<SelectListItem>)value) %>
    <% } else if (value is System.Collections.IEnumerable) { %>
      <ul><% foreach (object item in (System.Collections.IEnumerable)value) { %><li><%: item %></li><% } %></ul>
    <% } else { %>
      <%: value %>
    <% } %>
    </td>
  </tr>
<%     }
   } %>
</table>
