<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.PersonManage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>个人用户管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>个人用户管理</h3>
<asp:Label id="Label1" runat="server" /><br>
<asp:DataGrid id="DataGrid1" runat="server" AllowPaging="True" PageSize="10" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:Button runat="server" CommandName="CheckAll" Text="全选" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server" /></ItemTemplate>
<FooterTemplate><asp:Button runat="server" CommandName="Delete" Text="删除" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><%# RowNo %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="编号" DataField="personID" />
<asp:BoundColumn HeaderText="用户名" DataField="Name" />
<asp:BoundColumn HeaderText="电子邮件" DataField="Mail" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblInfo" runat="server" />
</form>
</body>
</html>
