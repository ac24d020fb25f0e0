<%@ Application Inherits="Ralmevex.Valronia.Gui.MvcApplication" Language="C#" %>
