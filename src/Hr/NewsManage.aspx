<%@ Page Language="C#" AutoEventWireup="false" Inherits="My.NewsManage" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>新闻管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>新闻管理</h3>
<asp:Label id="Label1" runat="server" /><br>
<asp:DataGrid id="DataGrid1" runat="server" AllowPaging="True" PageSize="10" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn>
<HeaderTemplate><asp:Button runat="server" CommandName="CheckAll" Text="全选" /></HeaderTemplate>
<ItemTemplate><asp:CheckBox id="CheckBox1" runat="server" /></ItemTemplate>
<FooterTemplate><asp:Button runat="server" CommandName="Delete" Text="删除" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><%# RowNo %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="编号" DataField="Id" />
<asp:BoundColumn HeaderText="标题" DataField="title" />
<asp:BoundColumn HeaderText="来源" DataField="source" />
<asp:BoundColumn HeaderText="发布时间" DataField="publicDate" />
<asp:BoundColumn HeaderText="点击" DataField="hits" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblInfo" runat="server" />
</form>
</body>
</html>
