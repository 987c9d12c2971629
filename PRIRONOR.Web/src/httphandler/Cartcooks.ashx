<%@ WebHandler Language="C#" Class="PRIRONOR.Web.httphandler.Cartcooks" %>
