<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BackUpDB.aspx.cs" Inherits="PRIRONOR.Web.admin.Database.BackUpDB" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>数据库备份</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="False" DataKeyNames="Name" OnRowCreated="GridView1_RowCreated" OnRowDeleting="GridView1_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="文件名"><ItemTemplate><%# cutString(Eval("Name").ToString()) %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Type" HeaderText="类型" />
            <asp:BoundField DataField="Size" HeaderText="大小(字节)" />
            <asp:BoundField DataField="UpdateTime" HeaderText="修改时间" />
            <asp:CommandField HeaderText="删除" ShowDeleteButton="True" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <p>备份文件名：<asp:TextBox ID="txtBackFileName" runat="server"></asp:TextBox>.bak
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtBackFileName" ErrorMessage="请输入备份文件名"></asp:RequiredFieldValidator>
        <asp:Button ID="Button2" runat="server" Text="备份数据库" OnClick="Button2_Click" /></p>
    </form>
</body>
</html>
