<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.manage_course" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>课程管理</title></head>
<body>
<form id="form1" runat="server">
<h2>课程管理</h2>
<p>课号 <asp:TextBox ID="Textbox_id" runat="server" /> 课程名 <asp:TextBox ID="Textbox_name" runat="server" />
   <asp:Button ID="Button_search" runat="server" Text="查询" /> <asp:Button ID="Button_showall" runat="server" Text="全部" /></p>
<p><asp:Button ID="Button_addcourse" runat="server" Text="添加课程" /> <asp:Button ID="Button_assigncousr" runat="server" Text="分配教师" />
   <asp:Button ID="Button_back" runat="server" Text="返回" /> <asp:Button ID="Button_exit" runat="server" Text="退出" /></p>
<p><asp:Label ID="Lable_note" runat="server" /></p>
<asp:DataGrid ID="Datagrid_course" runat="server" AutoGenerateColumns="false" DataKeyField="Crid" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page" OnEditCommand="DataGrid_edit" OnCancelCommand="DataGrid_cancel" OnUpdateCommand="DataGrid_update" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="Crname" HeaderText="课程名" />
        <asp:BoundColumn DataField="Crper" HeaderText="学时" />
        <asp:BoundColumn DataField="Crcre" HeaderText="学分" />
        <asp:BoundColumn DataField="Crkind" HeaderText="类别" />
        <asp:BoundColumn DataField="Crid" HeaderText="课号" ReadOnly="true" />
        <asp:BoundColumn DataField="Crelse" HeaderText="备注" ReadOnly="true" />
        <asp:HyperLinkColumn Text="任课教师" DataNavigateUrlField="Crid" DataNavigateUrlFormatString="courseteacher.aspx?Crid={0}" />
        <asp:HyperLinkColumn Text="修改分配" DataNavigateUrlField="Crid" DataNavigateUrlFormatString="correctcourse.aspx?Crid={0}" />
        <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
        <asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
