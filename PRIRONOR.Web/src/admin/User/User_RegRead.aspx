<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="User_RegRead.aspx.cs" Inherits="PRIRONOR.Web.admin.User.User_RegRead" ValidateRequest="false" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>注册协议</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server"></FCKeditorV2:FCKeditor>
    <p><asp:Button ID="modiBtn" runat="server" Text="保存" OnClick="modiBtn_Click" /></p>
    </form>
</body>
</html>
