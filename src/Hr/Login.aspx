<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.Login" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>登录 / 注册</h3>
<table>
<tr><td>用户类型</td><td><asp:RadioButtonList id="rbl_Kind" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Value="Person" Selected="True">个人</asp:ListItem>
<asp:ListItem Value="Company">企业</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td>用户名</td><td><asp:TextBox id="tb_Name" runat="server" /></td></tr>
<tr><td>密码</td><td><asp:TextBox id="tb_Password" runat="server" TextMode="Password" /></td></tr>
<tr><td>电子邮件（注册用）</td><td><asp:TextBox id="tb_Mail" runat="server" /></td></tr>
</table>
<asp:Button id="btn_Login" runat="server" Text="登录" />
<asp:Button id="btn_Register" runat="server" Text="注册" />
<asp:Label id="lblInfo" runat="server" />
</form>
</body>
</html>
