<%@ WebHandler Language="C#" Class="PRIRONOR.Web.User.loginShow" %>
