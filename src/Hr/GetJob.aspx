<%@ Page Language="C#" AutoEventWireup="false" Inherits="Hr.GetJob" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>求职信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>求职信息</h3>
<asp:TextBox id="tb_Search" runat="server" />
<asp:Button id="button_Search" runat="server" Text="搜索" />
<asp:DataGrid id="DataGrid1" runat="server" AllowPaging="True" PageSize="10" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><%# RowNo %></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn HeaderText="姓名" DataTextField="name" DataNavigateUrlField="personID" DataNavigateUrlFormatString="ShowPerson.aspx?personID={0}" />
<asp:BoundColumn HeaderText="学历" DataField="education" />
<asp:BoundColumn HeaderText="职位" DataField="workPosition" />
<asp:BoundColumn HeaderText="工作城市" DataField="workCity" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
