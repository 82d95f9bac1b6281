<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.ShowCompany" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>招聘企业</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>招聘企业</h3>
<table>
<tr><td>企业名称</td><td><asp:Label id="tb_CompanyName" runat="server" /></td></tr>
<tr><td>行业</td><td><asp:Label id="tb_Vocation" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:Label id="tb_Email" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:Label id="tb_Phone" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:Label id="tb_Address" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:Label id="tb_AddrNum" runat="server" /></td></tr>
<tr><td>职位</td><td><asp:Label id="tb_WorkPosition" runat="server" /></td></tr>
<tr><td>招聘人数</td><td><asp:Label id="tb_GiveNum" runat="server" /></td></tr>
<tr><td>工作城市</td><td><asp:Label id="tb_WorkCity" runat="server" /></td></tr>
<tr><td>职位描述</td><td><asp:Label id="tb_Discribe" runat="server" /></td></tr>
<tr><td>要求</td><td><asp:Label id="tb_Request" runat="server" /></td></tr>
<tr><td>发布时间</td><td><asp:Label id="tb_PublicTime" runat="server" /></td></tr>
<tr><td>浏览次数</td><td><asp:Label id="tb_LookTimes" runat="server" /></td></tr>
</table>
<asp:Button id="btn_Replay" runat="server" Text="申请职位" />
<asp:Label id="tb_Replay" runat="server" />
</form>
</body>
</html>
