<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.userlist" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员</title></head>
<body>
<form id="form1" runat="server">
<h2>管理员</h2>
<p><a href="manage.aspx">返回</a></p>
<p><asp:Label ID="Lable_show" runat="server" /></p>
<asp:DataGrid ID="Datagrid_userinformation" runat="server" AutoGenerateColumns="false" DataKeyField="User_id" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page" OnEditCommand="DataGrid_edit" OnCancelCommand="DataGrid_cancel" OnUpdateCommand="DataGrid_update" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="User_id" HeaderText="用户名" ReadOnly="true" />
        <asp:BoundColumn DataField="User_password" HeaderText="密码" />
        <asp:BoundColumn DataField="User_power" HeaderText="权限" ReadOnly="true" />
        <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
        <asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
<h3>添加管理员</h3>
<p>用户名 <asp:TextBox ID="TextBox_name" runat="server" /> 密码 <asp:TextBox ID="TextBox_password" runat="server" />
   <asp:Button ID="Button_add" runat="server" Text="添加" /></p>
</form>
</body>
</html>
