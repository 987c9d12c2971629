<%@ Page Language="C#" MasterPageFile="~/admin/images/Admin.Master" AutoEventWireup="true" CodeBehind="ChannelTemplates.aspx.cs" Inherits="PRIRONOR.Web.admin.InforChannel.ChannelTemplates" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        function checkedIds() {
            var ids = [], boxes = document.getElementsByName("ids");
            for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
            document.getElementById("<%= valuelist.ClientID %>").value = ids.join(",");
            return ids.length > 0 && confirm('确定要删除吗？');
        }
    </script>
    <table cellpadding="4" border="1">
        <tr><th></th><th>ID</th><th>类型</th><th>默认</th><th>操作</th></tr>
        <asp:Repeater ID="rptChannelT" runat="server">
            <ItemTemplate>
        <tr><td><input type="checkbox" name="ids" value="<%# Eval("MT_ID") %>" /></td><td><%# Eval("MT_ID") %></td><td><%# TypeName(Eval("type").ToString()) %></td>
            <td><asp:LinkButton ID="useBtn" runat="server" CommandName="Use" CommandArgument='<%# Eval("MT_ID") + "," + Eval("type") %>' OnClick="Operate_OnClick"><%# Eval("IsUse").ToString() == "1" ? "使用中" : "设为默认" %></asp:LinkButton></td>
            <td><a href="CTAdd.aspx?id=<%# Eval("MT_ID") %>&amp;channelID=<%# Eval("ChannelID") %>">修改</a>
                <asp:LinkButton ID="delBtn" runat="server" CommandName="Del" CommandArgument='<%# Eval("MT_ID") %>' OnClick="Operate_OnClick" OnClientClick="return confirm('确定要删除吗？');">删除</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:HiddenField ID="valuelist" runat="server" />
    <asp:Button ID="Button2" runat="server" Text="删除所选" CommandName="DelAll" OnClick="BatchOperation_OnClick" OnClientClick="return checkedIds();" />
</asp:Content>
