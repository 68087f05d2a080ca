<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.choose_course" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选课</title></head>
<body>
<form id="form1" runat="server">
<h2>选课</h2>
<p><asp:LinkButton ID="LinkButton_student" runat="server" CausesValidation="false">个人信息</asp:LinkButton> | <asp:LinkButton ID="LinkButton_studentcore" runat="server" CausesValidation="false">我的成绩</asp:LinkButton> | <asp:LinkButton ID="LinkButton_course" runat="server" CausesValidation="false">我的课程</asp:LinkButton> | <asp:LinkButton ID="Linkbutton_pwd" runat="server" CausesValidation="false">修改密码</asp:LinkButton></p>
<p>学期 <asp:TextBox ID="Textbox_term" runat="server" /> 课程 <asp:DropDownList ID="Dropdownlist_course" runat="server" /> 教师 <asp:TextBox ID="Textbox_teacher" runat="server" />
   <asp:Button ID="Button_show" runat="server" Text="查询" CausesValidation="false" /></p>
<asp:DataGrid ID="Datagrid_show" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="Crname" HeaderText="课程名" />
        <asp:BoundColumn DataField="Crid" HeaderText="课号" />
        <asp:BoundColumn DataField="Tname" HeaderText="教师" />
        <asp:BoundColumn DataField="Crcre" HeaderText="学分" />
        <asp:BoundColumn DataField="Crper" HeaderText="学时" />
    </Columns>
</asp:DataGrid>
<p>课号 <asp:TextBox ID="Textbox_courseid" runat="server" /> 学期 <asp:TextBox ID="Textbox_year" runat="server" />
   <asp:Button ID="Button_ok" runat="server" Text="选课" /> <asp:Button ID="Button_reset" runat="server" Text="重置" CausesValidation="false" />
   <asp:CustomValidator ID="Cv_course" runat="server" ControlToValidate="Textbox_courseid" ErrorMessage="已选此课" /></p>
<p><asp:Label ID="Lable_note" runat="server" /></p>
</form>
</body>
</html>
