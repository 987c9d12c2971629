<%@ WebHandler Language="C#" CodeBehind="Counter1.ashx.cs" Class="PRIRONOR.Web.Counters.Counter1" %>
