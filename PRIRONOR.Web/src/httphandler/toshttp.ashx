<%@ WebHandler Language="C#" Class="PRIRONOR.Web.httphandler.tophttps" %>
