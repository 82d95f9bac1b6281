<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.WriteNews" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>发布新闻</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<h3>发布新闻</h3>
<table>
<tr><td>日期</td><td><asp:TextBox id="tb_Date" runat="server" /></td></tr>
<tr><td>来源</td><td><asp:TextBox id="tb_Source" runat="server" /></td></tr>
<tr><td>标题</td><td><asp:TextBox id="tb_Title" runat="server" /></td></tr>
<tr><td>内容</td><td><asp:TextBox id="tb_Content" runat="server" TextMode="MultiLine" Rows="8" Columns="50" /></td></tr>
<tr><td>图片</td><td><input id="myFile" type="file" runat="server" /></td></tr>
</table>
<asp:Button id="btn_Replay" runat="server" Text="发布" />
<asp:Button id="btn_Reset" runat="server" Text="重置" />
</form>
</body>
</html>
