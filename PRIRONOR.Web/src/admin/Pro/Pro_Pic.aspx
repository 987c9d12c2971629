<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_Pic.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.Pro_Pic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品缩略图</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>包含缩略图：</td><td><asp:CheckBox ID="isPic" runat="server" /></td></tr>
        <tr><td>缩略图路径：</td><td><asp:TextBox ID="picPath" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>上传图片：</td><td><asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
        <tr><td></td><td><asp:HiddenField ID="oldVals" runat="server" /><asp:HiddenField ID="oldValsHcToHc" runat="server" />
            <asp:Button ID="hcmodiBtn" runat="server" Text="修 改" OnClick="modiBtn_Click" /> <a href="Pro_Manage.aspx">返回商品列表</a></td></tr>
    </table>
    </form>
</body>
</html>
