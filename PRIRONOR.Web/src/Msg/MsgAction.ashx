<%@ WebHandler Language="C#" CodeBehind="MsgAction.ashx.cs" Class="PRIRONOR.Web.Msg.MsgAction" %>
