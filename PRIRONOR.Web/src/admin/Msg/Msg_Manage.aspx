<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_Manage.aspx.cs" Inherits="PRIRONOR.Web.admin.Msg.Msg_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>留言管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><a href="Msg_Manage.aspx?flag=0">未回复</a> | <a href="Msg_Manage.aspx?flag=1">已回复</a></p>
    <asp:Repeater ID="msglist" runat="server">
        <ItemTemplate>
    <table cellpadding="4" border="1" width="100%">
        <tr><td><%# Eval("msg_Title") %> (<%# Eval("msg_Name") %>, <%# Eval("msg_Email") %>, <%# Eval("msg_Date") %>)</td>
            <td><%# Eval("msg_Flag").ToString() == "1" ? "<a href='Msg_Manage.aspx?flag=" + Request["flag"] + "&action=0&id=" + Eval("msg_ID") + "'>已发布</a>" : "<a href='Msg_Manage.aspx?flag=" + Request["flag"] + "&action=1&id=" + Eval("msg_ID") + "'>未发布</a>" %>
                <a href="Msg_Answer.aspx?id=<%# Eval("msg_ID") %>&amp;flag=<%# Request["flag"] %>">回复</a>
                <a href="Msg_Manage.aspx?flag=<%# Request["flag"] %>&amp;delid=<%# Eval("msg_ID") %>&amp;action=del" onclick="return confirm('确定要删除吗？');">删除</a></td></tr>
        <tr><td colspan="2"><%# Eval("msg_Content") %></td></tr>
        <tr><td colspan="2">回复：<%# Eval("msg_BackDes") %></td></tr>
    </table>
        </ItemTemplate>
    </asp:Repeater>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
