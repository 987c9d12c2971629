<%@ WebHandler Language="C#" Class="PRIRONOR.Web.httphandler.comments_p" %>
