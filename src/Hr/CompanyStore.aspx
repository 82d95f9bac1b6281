<%@ Page Language="C#" AutoEventWireup="false" Inherits="My.CompanyStore" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>应聘人员</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>应聘人员</h3>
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
<asp:HyperLinkColumn HeaderText="姓名" DataTextField="personName" DataNavigateUrlField="personID" DataNavigateUrlFormatString="ShowPerson.aspx?personID={0}" />
<asp:BoundColumn HeaderText="应聘职位" DataField="CWorkPosition" />
<asp:BoundColumn HeaderText="求职意向" DataField="PWorkPosition" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblInfo" runat="server" />
</form>
</body>
</html>
