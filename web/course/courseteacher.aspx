<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.course_teacher" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>任课教师</title></head>
<body>
<form id="form1" runat="server">
<h2>任课教师</h2>
<asp:Repeater ID="Rp_course" runat="server">
    <HeaderTemplate><table><tr><th>课程名</th><th>教师</th><th>学院</th><th>备注</th></tr></HeaderTemplate>
    <ItemTemplate><tr><td><%# Eval("Crname") %></td><td><%# Eval("Tname") %></td><td><%# Eval("Tcol") %></td><td><%# Eval("Crelse") %></td></tr></ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
<p><a href="managecourse.aspx">返回</a></p>
</form>
</body>
</html>
