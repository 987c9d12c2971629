<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Alipay_Notify.aspx.cs" Inherits="PRIRONOR.Web.Alipays.Alipay_Notify" %>
