<%@ WebHandler Language="C#" Class="PRIRONOR.Web.admin.Class_Active_Option" %>
