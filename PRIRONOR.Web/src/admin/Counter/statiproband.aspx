<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="statiproband.aspx.cs" Inherits="PRIRONOR.Web.admin.Counter.statiproband" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>品牌销售排行</title>
    <script type="text/javascript">
        function checkDateTime(box) {
            if (box.value != "" && isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("请输入正确的日期！");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:DropDownList ID="brandnameList" runat="server"></asp:DropDownList>
        从 <asp:TextBox ID="createDate" runat="server"></asp:TextBox> 到 <asp:TextBox ID="createDate_text" runat="server"></asp:TextBox>
        <asp:Button ID="addArtBtn" runat="server" Text="统计" OnClick="addArtBtn_Click" /></p>
    <p><%= price %></p>
    <table cellpadding="4" border="1">
        <tr><th>排名</th><th>品牌ID</th><th>销售量</th><th>销售额</th></tr>
        <asp:Repeater ID="articles" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("row_number") %></td><td><%# Eval("bandID") %></td><td><%# intsum(Eval("bandID").ToString()) %></td><td><%# SpaceVal(Eval("bandID").ToString()) %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><%= texts %></p>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
