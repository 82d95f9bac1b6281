<%@ Register TagPrefix="vc" Namespace="Velrolor.Components" Assembly="Velrolor.Components" %>
<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.Error" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>出错了</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>出错了</h3>
<vc:PanelEx id="PanelEx1" runat="server">
<asp:Label id="Label1" runat="server" Text="操作失败，请先登录或稍后再试。" />
</vc:PanelEx>
</form>
</body>
</html>
