<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.classes" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>班级管理</title></head>
<body>
<form id="form1" runat="server">
<h2>班级管理</h2>
<p>班号 <asp:TextBox ID="Textbox_id" runat="server" /> 班名 <asp:TextBox ID="Textbox_name" runat="server" />
   <asp:Button ID="Button_search" runat="server" Text="查询" /> <asp:Button ID="Button_all" runat="server" Text="全部" />
   <asp:Button ID="Button_back" runat="server" Text="返回" /></p>
<p><asp:Label ID="Lable_note" runat="server" /></p>
<asp:DataGrid ID="Datagrid_class" runat="server" AutoGenerateColumns="false" DataKeyField="Cid" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page" OnEditCommand="DataGrid_edit" OnCancelCommand="DataGrid_cancel" OnUpdateCommand="DataGrid_update" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="Cid" HeaderText="班号" ReadOnly="true" />
        <asp:BoundColumn DataField="Cname" HeaderText="班名" />
        <asp:BoundColumn DataField="Cdep" HeaderText="专业" />
        <asp:BoundColumn DataField="Ccol" HeaderText="学院" />
        <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" /><asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
<h3>添加班级</h3>
<p>班号 <asp:TextBox ID="Textbox_classid" runat="server" />
   <asp:RequiredFieldValidator ID="Rfv_id" runat="server" ControlToValidate="Textbox_classid" ErrorMessage="请输入班号" ValidationGroup="add" />
   <asp:CustomValidator ID="Cv_id" runat="server" ControlToValidate="Textbox_classid" ValidateEmptyText="true" ErrorMessage="班号已存在" ValidationGroup="add" /></p>
<p>班名 <asp:TextBox ID="Textbox_classname" runat="server" /> 专业 <asp:TextBox ID="Textbox_department" runat="server" />
   学院 <asp:DropDownList ID="Dropdownlist_college" runat="server"><asp:ListItem>计算机学院</asp:ListItem><asp:ListItem>数学学院</asp:ListItem><asp:ListItem>外语学院</asp:ListItem></asp:DropDownList></p>
<p><asp:Button ID="Button_add" runat="server" Text="添加" ValidationGroup="add" /> <asp:Label ID="Label_note2" runat="server" /></p>
</form>
</body>
</html>
