<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.ShowPerson" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>求职者</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>求职者</h3>
<table>
<tr><td>姓名</td><td><asp:Label id="tb_Name" runat="server" /></td></tr>
<tr><td>性别</td><td><asp:Label id="tb_Sex" runat="server" /></td></tr>
<tr><td>电子邮件</td><td><asp:Label id="tb_Email" runat="server" /></td></tr>
<tr><td>电话</td><td><asp:Label id="tb_Phone" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:Label id="tb_Address" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:Label id="tb_AddrNum" runat="server" /></td></tr>
<tr><td>学历</td><td><asp:Label id="tb_Education" runat="server" /></td></tr>
<tr><td>特长</td><td><asp:Label id="tb_Strong" runat="server" /></td></tr>
<tr><td>工作经历</td><td><asp:Label id="tb_Experience" runat="server" /></td></tr>
<tr><td>自我介绍</td><td><asp:Label id="tb_Introduction" runat="server" /></td></tr>
<tr><td>工作类型</td><td><asp:Label id="tb_Type" runat="server" /></td></tr>
<tr><td>职位</td><td><asp:Label id="tb_WorkPosition" runat="server" /></td></tr>
<tr><td>工作城市</td><td><asp:Label id="tb_WorkCity" runat="server" /></td></tr>
<tr><td>期望薪水</td><td><asp:Label id="tb_Wage" runat="server" /></td></tr>
<tr><td>其他</td><td><asp:Label id="tb_Other" runat="server" /></td></tr>
<tr><td>发布时间</td><td><asp:Label id="tb_PublicTime" runat="server" /></td></tr>
<tr><td>浏览次数</td><td><asp:Label id="tb_LookTimes" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
