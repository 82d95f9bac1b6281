<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.Career" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>求职意向</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>求职意向</h3>
<table>
<tr><td>工作类型</td><td><asp:TextBox id="tb_Type" runat="server" /></td></tr>
<tr><td>职位</td><td><asp:TextBox id="tb_WorkPosition" runat="server" /></td></tr>
<tr><td>工作城市</td><td><asp:TextBox id="tb_WorkCity" runat="server" /></td></tr>
<tr><td>期望薪水</td><td><asp:TextBox id="tb_Wage" runat="server" /></td></tr>
<tr><td>其他</td><td><asp:TextBox id="tb_Other" runat="server" TextMode="MultiLine" Rows="4" Columns="40" /></td></tr>
<tr><td>发布时间</td><td><asp:TextBox id="tb_PublicTime" runat="server" /></td></tr>
<tr><td>浏览次数</td><td><asp:TextBox id="tb_LookTimes" runat="server" /></td></tr>
</table>
<asp:Button id="btn_Replay" runat="server" Text="提交" />
<asp:Button id="btn_Reset" runat="server" Text="重置" />
<asp:Button id="btn_Show" runat="server" Text="显示" />
</form>
</body>
</html>
