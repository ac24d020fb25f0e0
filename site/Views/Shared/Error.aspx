<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage" %>
<%-- Reached by Server.Transfer from AbstractController.OnException (no view context) and as the "Error" view. --%>
<!DOCTYPE html>
<html>
<head>
  <meta charset="utf-8" />
  <title>Error</title>
</head>
<body>
  <h1>Error</h1>
  <% var error = Session == null ? null : Session["Error"] as Exception;
     var info = ViewData == null ? null : ViewData.Model as System.Web.Mvc.HandleErrorInfo;
     if (error == null && info != null) { error = info.Exception; } %>
  <p id="errorMessage"><%: error == null ? "An error occurred." : error.Message %></p>
  <% if (info != null) { %>
  <p><%: info.ControllerName %>/<%: info.ActionName %></p>
  <% } %>
  <p><a href="/Account/Top">Top</a></p>
</body>
</html>
