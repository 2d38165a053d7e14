<%@ Application Inherits="LorvivanHttpApplication" Language="C#" %>
