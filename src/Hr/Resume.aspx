<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.Resume" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>个人简历</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>个人简历</h3>
<table>
<tr><td>学历</td><td><asp:TextBox id="tb_Education" runat="server" /></td></tr>
<tr><td>特长</td><td><asp:TextBox id="tb_Strong" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
<tr><td>工作经历</td><td><asp:TextBox id="tb_Experience" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
<tr><td>自我介绍</td><td><asp:TextBox id="tb_Introduction" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
</table>
<asp:Button id="btn_Replay" runat="server" Text="提交" />
<asp:Button id="btn_Reset" runat="server" Text="重置" />
<asp:Button id="btn_Show" runat="server" Text="显示" />
</form>
</body>
</html>
