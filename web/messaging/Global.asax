<%@ Application Inherits="SMS.Global" Language="C#" %>
