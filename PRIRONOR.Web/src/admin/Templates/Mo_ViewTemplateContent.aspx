<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Mo_ViewTemplateContent.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_ViewTemplateContent" %>
<%= msg %>
