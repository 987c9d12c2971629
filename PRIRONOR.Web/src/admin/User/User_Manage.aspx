<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="User_Manage.2.aspx.cs" Inherits="PRIRONOR.Web.admin.User.User_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员管理</title>
    <script type="text/javascript">
        function checkDateTime(box) {
            if (box.value != "" && isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("请输入正确的日期！");
        }
        function pick() {
            var v = "", boxes = document.getElementsByName("ids");
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) v += boxes[i].value + ",";
            document.getElementById("valuelist").value = v;
            return v != "";
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <p>状态：<asp:DropDownList ID="bdflag" runat="server" AutoPostBack="true" OnSelectedIndexChanged="bdflag_SelectedIndexChanged">
            <asp:ListItem Value="0">全部会员</asp:ListItem><asp:ListItem Value="1">已锁定</asp:ListItem><asp:ListItem Value="2">已审核</asp:ListItem></asp:DropDownList>
        <asp:DropDownList ID="dbsta" runat="server"><asp:ListItem Value="1">用户名</asp:ListItem><asp:ListItem Value="2">真实姓名</asp:ListItem><asp:ListItem Value="3">积分</asp:ListItem></asp:DropDownList>
        <asp:TextBox ID="txtuname" runat="server"></asp:TextBox> 注册日期：<asp:TextBox ID="createDate" runat="server"></asp:TextBox>
        <asp:Button ID="btnsech" runat="server" Text="搜索" OnClick="btnsech_Click" /></p>
    <table cellpadding="4" border="1">
        <tr><th>选择</th><th>ID</th><th>用户名</th><th>真实姓名</th><th>等级</th><th>积分</th><th>邮箱</th><th>注册时间</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="userlist" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("u_ID") %>" /></td><td><%# Eval("u_ID") %></td><td><%# Eval("u_Name") %></td><td><%# Eval("u_RName") %></td>
            <td><%# getlever(Eval("u_grade").ToString()) %></td><td><%# Eval("score") %></td><td><%# Eval("u_Email") %></td><td><%# Eval("u_AddDate") %></td>
            <td><%# Eval("u_Flag").ToString() == "1" ? "<a href='User_Manage.aspx?uid=" + Eval("u_ID") + "&actionFlag=0'>已审核</a>" : "<a href='User_Manage.aspx?uid=" + Eval("u_ID") + "&actionFlag=1'>已锁定</a>" %></td>
            <td><a href="User_Modi.aspx?uid=<%# Eval("u_ID") %>">修改</a> <a href="User_Manage.aspx?uid=<%# Eval("u_ID") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <input type="hidden" id="valuelist" runat="server" />
    <asp:Button ID="delBtn" runat="server" Text="删除选中" OnClick="delBtn_OnClick" OnClientClick="return pick()" />
    </form>
</body>
</html>
