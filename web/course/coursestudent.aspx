<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.student_course" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选课学生</title></head>
<body>
<form id="form1" runat="server">
<h2>选课学生</h2>
<p>课程 <asp:DropDownList ID="Dropdownlist_course" runat="server" /> 教师 <asp:DropDownList ID="Dropdownlist_teacher" runat="server" />
   学期 <asp:TextBox ID="Textbox_year" runat="server" /> <asp:Button ID="Button_student" runat="server" Text="查询" />
   <asp:Button ID="Button_back" runat="server" Text="返回" /></p>
<p><asp:Label ID="Lbl_note" runat="server" /> 人数: <asp:Label ID="Lable_all" runat="server" /></p>
<asp:DataGrid ID="Datagrid_choose" runat="server" AutoGenerateColumns="false" DataKeyField="scid" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="scid" HeaderText="编号" />
        <asp:BoundColumn DataField="Sid" HeaderText="学号" />
        <asp:BoundColumn DataField="Sname" HeaderText="姓名" />
        <asp:BoundColumn DataField="Sclaid" HeaderText="班级" />
        <asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
