<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="receive.2.aspx.cs" Inherits="PRIRONOR.Web._99bill.receive" %>
<%= status_msg %>
