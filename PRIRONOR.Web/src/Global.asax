<%@ Application Codebehind="global.asax.cs" Inherits="PRIRONOR.Web.Global" Language="C#" %>
