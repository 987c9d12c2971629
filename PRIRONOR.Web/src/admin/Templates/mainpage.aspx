<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Template_mainpage.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.mainpage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>生成静态页</title>
</head>
<body>
    <form id="form1" runat="server">
    <div id="loading" runat="server" style="display:none"><asp:Label ID="updatemsg" runat="server">正在生成页面……</asp:Label>
        <asp:LinkButton ID="close" runat="server" Visible="false" OnClick="close_Click">返回</asp:LinkButton></div>
    <asp:Label ID="msg" runat="server"></asp:Label>
    <div>固定页面：</div>
    <asp:CheckBoxList ID="indexpagelist" runat="server" RepeatLayout="Flow"></asp:CheckBoxList>
    <div>动态页面：</div>
    <asp:CheckBoxList ID="pagelist" runat="server" RepeatLayout="Flow"></asp:CheckBoxList>
    <asp:CheckBoxList ID="CheckBoxLists" runat="server" RepeatLayout="Flow"></asp:CheckBoxList>
    <div><asp:LinkButton ID="selectall" runat="server" OnClick="selectall_Click">全选</asp:LinkButton>
        <asp:LinkButton ID="selectunsome" runat="server" OnClick="selectunsome_Click">反选</asp:LinkButton>
        <asp:Button ID="actionbtn" runat="server" Text="生成" OnClick="actionbtn_Click" /></div>
    </form>
</body>
</html>
