<%@ WebHandler Language="C#" Class="PRIRONOR.Web.Product.fav" %>
