<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Trade_Info.aspx.cs" Inherits="PRIRONOR.Web.admin.Brand.Trade_Info" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>行业分类管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:GridView ID="GridView_Class" runat="server" AutoGenerateColumns="False" OnRowEditing="GridView_Class_RowEditing"
        OnRowDeleting="GridView_Class_RowDeleting" OnRowUpdating="GridView_Class_RowUpdating"
        OnRowCancelingEdit="GridView_Class_RowCancelingEdit" OnRowDataBound="GridView_Class_RowDataBound">
        <Columns>
            <asp:BoundField DataField="Class_Name" HeaderText="分类名称" />
            <asp:BoundField DataField="Class_ID" HeaderText="编号" ReadOnly="True" />
            <asp:CommandField HeaderText="修改" ShowEditButton="True" EditText="修改" UpdateText="保存" CancelText="取消" />
            <asp:CommandField HeaderText="删除" ShowDeleteButton="True" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    <p><asp:Button ID="Button2" runat="server" Text="生成Js文件" OnClick="Button1_Click" CausesValidation="false" /></p>
    </form>
</body>
</html>
