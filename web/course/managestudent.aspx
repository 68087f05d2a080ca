<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.student" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学生管理</title></head>
<body>
<form id="form1" runat="server">
<h2>学生管理</h2>
<p>学号 <asp:TextBox ID="TextBox＿studentid" runat="server" /> 姓名 <asp:TextBox ID="TextBox_studentname" runat="server" />
   <asp:Button ID="Button_search" runat="server" Text="查询" /> <asp:Button ID="Button＿showall" runat="server" Text="全部" /></p>
<p><asp:LinkButton ID="Linkbutton_add" runat="server" CausesValidation="false">添加学生</asp:LinkButton> | <asp:LinkButton ID="Linkbutton_back" runat="server" CausesValidation="false">返回</asp:LinkButton></p>
<p><asp:Label ID="Lable_note" runat="server" /></p>
<asp:DataGrid ID="Datagrid_student" runat="server" AutoGenerateColumns="false" DataKeyField="Sid" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page" OnEditCommand="DataGrid_edit" OnCancelCommand="DataGrid_cancel" OnUpdateCommand="DataGrid_update" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="Sid" HeaderText="学号" ReadOnly="true" />
        <asp:BoundColumn DataField="Sname" HeaderText="姓名" />
        <asp:BoundColumn DataField="Ssex" HeaderText="性别" />
        <asp:BoundColumn DataField="Snati" HeaderText="民族" />
        <asp:BoundColumn DataField="Sbir" HeaderText="出生日期" />
        <asp:BoundColumn DataField="Stime" HeaderText="入学时间" />
        <asp:BoundColumn DataField="Sclaid" HeaderText="班级" />
        <asp:BoundColumn DataField="Saddr" HeaderText="家庭住址" />
        <asp:BoundColumn DataField="Selse" HeaderText="备注" />
        <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
        <asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
