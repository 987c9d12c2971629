<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Userleverlist.cs" Inherits="PRIRONOR.Web.admin.User.Userleverlist" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员等级</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>等级名称</th><th>折扣</th><th>所需积分</th><th>默认</th><th>操作</th></tr>
        <asp:Repeater ID="msglist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("id") %></td><td><a href="User_Manage.aspx?gid=<%# Eval("id") %>"><%# Eval("gradeName") %></a></td><td><%# Convert.ToDouble(Eval("gradetage")) * 100 %>%</td>
            <td><%# Eval("gradeintegral") %></td><td><%# Eval("gradedefault").ToString() == "1" ? "是" : "否" %></td>
            <td><asp:LinkButton ID="editbtn" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="editbtn_Click">修改</asp:LinkButton>
                <asp:LinkButton ID="delbtn" runat="server" CommandArgument='<%# Eval("id") %>' OnClick="delbtn_Click" OnClientClick="return confirm('删除该等级？其会员改为默认等级。')">删除</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= pagertext %></div>
    </form>
</body>
</html>
