<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StandardPay.aspx.cs" Inherits="PRIRONOR.Web.Alipays.StandardPay" %>
