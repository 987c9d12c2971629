<%@ WebHandler Language="C#" Class="PRIRONOR.Web.admin.dragClassUpdate" %>
