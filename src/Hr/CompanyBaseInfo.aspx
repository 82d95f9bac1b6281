<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.CompanyBaseInfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>企业基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>企业基本信息</h3>
<table>
<tr><td>企业名称</td><td><asp:TextBox id="tb_CompanyName" runat="server" /></td></tr>
<tr><td>行业</td><td><asp:TextBox id="tb_Vocation" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:TextBox id="tb_Email" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:TextBox id="tb_Phone" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:TextBox id="tb_Address" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:TextBox id="tb_AddrNum" runat="server" /></td></tr>
</table>
<asp:Button id="btn_Replay" runat="server" Text="提交" />
<asp:Button id="btn_Reset" runat="server" Text="重置" />
<asp:Button id="btn_Show" runat="server" Text="显示" />
</form>
</body>
</html>
