<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.PersonBaseInfo" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>个人基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>个人基本信息</h3>
<table>
<tr><td>姓名</td><td><asp:TextBox id="tb_Name" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:TextBox id="tb_Sex" runat="server" /></td></tr>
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
