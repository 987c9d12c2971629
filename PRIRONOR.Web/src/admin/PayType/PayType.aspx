<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PayType.aspx.cs" Inherits="PRIRONOR.Web.admin.PayType.PayType_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>在线支付方式</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="pay_ID">
        <Columns>
            <asp:BoundField DataField="pay_ID" HeaderText="ID" />
            <asp:BoundField DataField="pay_Name" HeaderText="名称" />
            <asp:BoundField DataField="pay_JieKou" HeaderText="接口" />
            <asp:BoundField DataField="pay_ZhangHao" HeaderText="账号" />
            <asp:BoundField DataField="pay_Email" HeaderText="邮箱" />
            <asp:BoundField DataField="pay_ZhiChiHB" HeaderText="支持货币" />
            <asp:TemplateField HeaderText="状态"><ItemTemplate><%# Eval("pay_IsOpen").ToString() == "1" ? "<a href='PayType.aspx?payid=" + Eval("pay_ID") + "&actionFlag=0'>已开启</a>" : "<a href='PayType.aspx?payid=" + Eval("pay_ID") + "&actionFlag=1'>已关闭</a>" %></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
