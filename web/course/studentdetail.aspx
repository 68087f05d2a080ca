<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.student_detail" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>个人信息</title></head>
<body>
<form id="form1" runat="server">
<h2>个人信息</h2>
<p><asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false">我的成绩</asp:LinkButton> | <asp:LinkButton ID="LinkButton2" runat="server" CausesValidation="false">我的课程</asp:LinkButton> | <asp:LinkButton ID="LinkButton3" runat="server" CausesValidation="false">选课</asp:LinkButton> | <asp:LinkButton ID="Linkbutton5" runat="server" CausesValidation="false">修改密码</asp:LinkButton></p>
<table>
    <tr><td>学号</td><td><asp:Label ID="Label_id" runat="server" /></td></tr>
    <tr><td>姓名</td><td><asp:Label ID="Label_name" runat="server" /></td></tr>
    <tr><td>性别</td><td><asp:Label ID="Label_sex" runat="server" /></td></tr>
    <tr><td>民族</td><td><asp:Label ID="Label_nation" runat="server" /></td></tr>
    <tr><td>出生日期</td><td><asp:Label ID="Label_birthday" runat="server" /></td></tr>
    <tr><td>入学时间</td><td><asp:Label ID="Label_time" runat="server" /></td></tr>
    <tr><td>班级</td><td><asp:Label ID="Label_class" runat="server" /></td></tr>
    <tr><td>家庭住址</td><td><asp:Label ID="Label_adress" runat="server" /></td></tr>
    <tr><td>备注</td><td><asp:Label ID="Label_else" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
