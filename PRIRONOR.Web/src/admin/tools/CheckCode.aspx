<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckCode.aspx.cs" Inherits="PRIRONOR.Web.admin.tools.checkcode" %>
