<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_Add.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.Pro_Add" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加商品</title>
    <script type="text/javascript">
        // the chosen values of the specs (check boxes cp_<spec id>) as "id|value,..." in hidstyoe
        function getstat() {
            var ids = document.getElementById("hidsname").value.split("|"), v = [];
            for (var i = 0; i < ids.length; i++) {
                var boxes = document.getElementsByName("cp_" + ids[i]);
                for (var j = 0; j < boxes.length; j++) if (boxes[j].checked) v.push(ids[i] + "|" + boxes[j].value);
            }
            document.getElementById("hidstyoe").value = v.join(",");
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><th align="right">所属类别：</th><td><asp:DropDownList ID="kind" runat="server" AutoPostBack="true" OnSelectedIndexChanged="kind_SelectedIndexChanged"></asp:DropDownList></td></tr>
        <tr><th align="right">品牌：</th><td><asp:DropDownList ID="brandnameList" runat="server"></asp:DropDownList></td></tr>
        <tr><th align="right">商品名称：</th><td><asp:TextBox ID="type" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="type" ErrorMessage="请输入商品名称"></asp:RequiredFieldValidator></td></tr>
        <tr><th align="right">商品编号：</th><td><asp:TextBox ID="type1" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="Requi1" runat="server" ControlToValidate="type1" ErrorMessage="请输入商品编号"></asp:RequiredFieldValidator></td></tr>
        <tr><th align="right">单位数量：</th><td><asp:TextBox ID="sum" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><th align="right">会员价：</th><td><asp:TextBox ID="vipprice" runat="server"></asp:TextBox></td></tr>
        <tr><th align="right">市场价：</th><td><asp:TextBox ID="price" runat="server"></asp:TextBox></td></tr>
        <tr><th align="right">积分：</th><td><asp:TextBox ID="txtscore" runat="server"></asp:TextBox></td></tr>
        <tr><th align="right">库存：</th><td><asp:DropDownList ID="dbStock" runat="server"><asp:ListItem Value="1">有货</asp:ListItem><asp:ListItem Value="0">缺货</asp:ListItem></asp:DropDownList></td></tr>
        <tr><th align="right">活动报名数：</th><td><asp:TextBox ID="txtLiit" runat="server"></asp:TextBox></td></tr>
        <tr><th align="right">属性：</th><td><asp:CheckBox ID="checkhot" runat="server" Text="热卖" /> <asp:CheckBox ID="checkRecomm" runat="server" Text="推荐" /> <asp:CheckBox ID="checkstatus" runat="server" Text="上架" Checked="true" /></td></tr>
        <tr><th align="right">商品类型：</th><td><asp:DropDownList ID="types" runat="server"></asp:DropDownList></td></tr>
        <tr><%= open %></tr>
        <%= getstandard() %>
        <tr><th align="right">商品描述：</th><td><textarea id="FCKeditor1" runat="server" cols="60" rows="8"></textarea></td></tr>
        <tr><th align="right">生产厂家：</th><td><asp:TextBox ID="txtbao" runat="server" MaxLength="300"></asp:TextBox></td></tr>
        <tr><th align="right">商品重量：</th><td><asp:TextBox ID="FCKeditor2" runat="server"></asp:TextBox></td></tr>
        <tr><th align="right">型号：</th><td><asp:TextBox ID="txtshou" runat="server" MaxLength="500"></asp:TextBox></td></tr>
        <tr><td><asp:HiddenField ID="hidpic" runat="server" /><asp:HiddenField ID="hidsname" runat="server" /><asp:HiddenField ID="hidstyoe" runat="server" /></td>
            <td><asp:Button ID="addBtn" runat="server" Text="添加商品" OnClick="addBtn_Click" OnClientClick="getstat()" /></td></tr>
    </table>
    </form>
</body>
</html>
