<%@ Page Language="C#" %><%= PRIRONOR.TemplateAction.TemplateDo.getCT(PRIRONOR.TemplateAction.TemplateDo.GetUrlChannel(Request.Path), "detail") %>
