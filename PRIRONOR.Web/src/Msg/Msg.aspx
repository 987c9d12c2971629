<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg.aspx.cs" Inherits="PRIRONOR.Web.Msg.Msg" %>
