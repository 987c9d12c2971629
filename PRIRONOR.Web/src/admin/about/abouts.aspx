<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="abouts.aspx.cs" Inherits="PRIRONOR.Web.admin.about.abouts" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关于我们</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><a href="addabout.aspx">添加</a></p>
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>类别</th><th>操作</th></tr>
        <asp:Repeater ID="msglist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("id") %></td><td><%# Eval("aboutname") %></td><td><%# getclassname(Eval("classID").ToString()) %></td>
            <td><asp:LinkButton ID="editbtn" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="editbtn_Click">修改</asp:LinkButton>
                <asp:LinkButton ID="delbtn" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="delbtn_Click" OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= pagertext %></div>
    </form>
</body>
</html>
