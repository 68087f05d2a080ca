<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.GroupUserSelect" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>从我的组选择接收人</title></head>
<body>
<form id="Form1" runat="server">
<h2>从我的组选择接收人</h2>
<p>组 <asp:DropDownList ID="ddl_Group" runat="server" AutoPostBack="true" /> <asp:CheckBox ID="CheckBox1" runat="server" AutoPostBack="true" Text="全选" />
   第 <asp:DropDownList ID="ddl_page" runat="server" AutoPostBack="true" /> 页</p>
<asp:DataGrid ID="dgGU" runat="server" AutoGenerateColumns="false" PageSize="10">
    <Columns>
        <asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="cb" runat="server" Checked='<%# (bool)Eval("IsSelected") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="UserMobile" HeaderText="手机" />
        <asp:BoundColumn DataField="Position" HeaderText="职位" />
    </Columns>
</asp:DataGrid>
<p><asp:Button ID="bt_Add" runat="server" Text="加入发送列表" /></p>
</form>
</body>
</html>
