<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Send.aspx.cs" Inherits="PRIRONOR.Web.chinabank.Send" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网银在线支付</title>
</head>
<body>
    <form method="post" action="https://pay3.chinabank.com.cn/PayGate">
    <input type="hidden" name="v_mid" value="<%= Server.HtmlEncode(v_mid) %>" />
    <input type="hidden" name="v_oid" value="<%= Server.HtmlEncode(v_oid) %>" />
    <input type="hidden" name="v_amount" value="<%= Server.HtmlEncode(v_amount) %>" />
    <input type="hidden" name="v_moneytype" value="<%= Server.HtmlEncode(v_moneytype) %>" />
    <input type="hidden" name="v_url" value="<%= Server.HtmlEncode(v_url) %>" />
    <input type="hidden" name="v_md5info" value="<%= Server.HtmlEncode(v_md5info) %>" />
    <input type="hidden" name="v_rcvname" value="<%= Server.HtmlEncode(v_rcvname) %>" />
    <input type="hidden" name="v_rcvaddr" value="<%= Server.HtmlEncode(v_rcvaddr) %>" />
    <input type="hidden" name="v_rcvtel" value="<%= Server.HtmlEncode(v_rcvtel) %>" />
    <input type="hidden" name="v_rcvpost" value="<%= Server.HtmlEncode(v_rcvpost) %>" />
    <input type="hidden" name="v_rcvemail" value="<%= Server.HtmlEncode(v_rcvemail) %>" />
    <input type="hidden" name="v_rcvmobile" value="<%= Server.HtmlEncode(v_rcvmobile) %>" />
    <input type="hidden" name="v_ordername" value="<%= Server.HtmlEncode(v_ordername) %>" />
    <input type="hidden" name="v_orderaddr" value="<%= Server.HtmlEncode(v_orderaddr) %>" />
    <input type="hidden" name="v_ordertel" value="<%= Server.HtmlEncode(v_ordertel) %>" />
    <input type="hidden" name="v_orderpost" value="<%= Server.HtmlEncode(v_orderpost) %>" />
    <input type="hidden" name="v_orderemail" value="<%= Server.HtmlEncode(v_orderemail) %>" />
    <input type="hidden" name="v_ordermobile" value="<%= Server.HtmlEncode(v_ordermobile) %>" />
    <input type="hidden" name="remark1" value="<%= Server.HtmlEncode(remark1) %>" />
    <input type="hidden" name="remark2" value="<%= Server.HtmlEncode(remark2) %>" />
    <p>订单号：<%= Server.HtmlEncode(v_oid) %>　金额：<%= Server.HtmlEncode(v_amount) %> 元</p>
    <p><input type="submit" value="进入网银在线支付" /></p>
    </form>
</body>
</html>
