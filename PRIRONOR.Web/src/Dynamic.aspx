<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Dynamic.aspx.cs" Inherits="PRIRONOR.Web.Dynamic" %>
