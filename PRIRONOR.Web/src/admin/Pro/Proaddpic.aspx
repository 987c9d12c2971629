<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Proaddpic.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.Proaddpic" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品图片</title>
</head>
<body>
    <form id="form1" runat="server" enctype="multipart/form-data">
    <p>商品：<%= GetEditProFastLink(Request["proid"]) %> <asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <asp:Panel ID="addpicpanel" runat="server">
        上传图片：<asp:FileUpload ID="slupfile" runat="server" /><asp:HiddenField ID="slpicpath" runat="server" />
        <asp:Button ID="slupbtn" runat="server" Text="上 传" OnClick="slupbtn_Click" />
        <asp:Label ID="slpic" runat="server" ForeColor="Red"></asp:Label>
    </asp:Panel>
    <asp:Label ID="morepicmsg" runat="server"></asp:Label>
    <%= GetPicByColor(PRIRONOR.TemplateAction.Util.GetStringToInt32(Request["proid"])) %>
    <p><asp:Button ID="btnnext" runat="server" Text="完 成" OnClick="btnnext_Click" /></p>
    </form>
</body>
</html>
