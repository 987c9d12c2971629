<%@ WebHandler Language="C#" CodeBehind="webCloseNote.ashx.cs" Class="PRIRONOR.Web.webCloseNote" %>
