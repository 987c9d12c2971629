<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RegRead.aspx.cs" Inherits="PRIRONOR.Web.User.RegRead" %>
