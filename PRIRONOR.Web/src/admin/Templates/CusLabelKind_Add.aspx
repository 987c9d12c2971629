<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CusLabelKind_Add.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.CusLabelKind_Add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>标签类型</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label></td></tr>
        <tr><td>类型名称：</td><td><asp:TextBox ID="CusLabelKindName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:Button ID="addBtn" runat="server" Text="添加类型" OnClick="addBtn_Click" /></td></tr>
    </table>
    <asp:GridView ID="GridView_LabelKind" runat="server" AutoGenerateColumns="False" OnRowEditing="GridView_LabelKind_RowEditing"
        OnRowDeleting="GridView_LabelKind_RowDeleting" OnRowUpdating="GridView_LabelKind_RowUpdating"
        OnRowCancelingEdit="GridView_LabelKind_RowCancelingEdit" OnRowDataBound="GridView_LabelKind_RowDataBound">
        <Columns>
            <asp:BoundField DataField="CusLabelKind_Name" HeaderText="类型名称" />
            <asp:BoundField DataField="CusLabelKind_Date" HeaderText="日期" ReadOnly="True" />
            <asp:HyperLinkField HeaderText="标签" Text="标签" DataNavigateUrlFields="CusLabelKind_ID" DataNavigateUrlFormatString="Mo_CusLabelManage.aspx?LabelKindID={0}" />
            <asp:CommandField HeaderText="修改" ShowEditButton="True" EditText="修改" UpdateText="保存" CancelText="取消" />
            <asp:CommandField HeaderText="删除" ShowDeleteButton="True" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    </form>
</body>
</html>
