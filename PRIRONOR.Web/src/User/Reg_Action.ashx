<%@ WebHandler Language="C#" Class="PRIRONOR.Web.User.Reg_Action" %>
