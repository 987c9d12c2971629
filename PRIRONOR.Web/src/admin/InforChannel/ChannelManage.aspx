<%@ Page Language="C#" MasterPageFile="~/admin/images/Admin.Master" AutoEventWireup="true" CodeBehind="ChannelManage.aspx.cs" Inherits="PRIRONOR.Web.admin.InforChannel.ChannelManage" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function checkedIds() {
            var ids = [], boxes = document.getElementsByName("ids");
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementById("<%= valuelist.ClientID %>").value = ids.join(",");
            return ids.length > 0;
        }
    </script>
    <table cellpadding="4" border="1">
        <tr><th></th><th>ID</th><th>名称</th><th>文件夹</th><th>备注</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="rptChannel" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("MT_ID") %>" /></td><td><%# Eval("MT_ID") %></td><td><%# Eval("MT_Name") %></td><td><%# Eval("MT_DirName") %></td><td><%# Eval("bz") %></td>
            <td><asp:LinkButton ID="useBtn" runat="server" CommandName="Use" CommandArgument='<%# Eval("MT_ID") %>' OnClick="Operate_OnClick"><%# Eval("IsUse").ToString() == "1" ? "已启用" : "已禁用" %></asp:LinkButton></td>
            <td><a href="ChannelAnd.aspx?id=<%# Eval("MT_ID") %>">修改</a> <a href="ChannelTemplates.aspx?id=<%# Eval("MT_ID") %>">模板</a>
                <asp:LinkButton ID="delBtn" runat="server" CommandName="Del" CommandArgument='<%# Eval("MT_ID") + "," + Eval("MT_DirName") %>' OnClick="Operate_OnClick" OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:HiddenField ID="valuelist" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="删除所选" CommandName="DelAll" OnClick="BatchOperation_OnClick" OnClientClick="return checkedIds() && confirm('确定要删除吗？');" />
    <asp:Button ID="Button2" runat="server" Text="启用所选" CommandName="Flag" OnClick="BatchOperation_OnClick" OnClientClick="return checkedIds();" />
    <asp:Button ID="Button3" runat="server" Text="禁用所选" CommandName="NoFlag" OnClick="BatchOperation_OnClick" OnClientClick="return checkedIds();" />
</asp:Content>
