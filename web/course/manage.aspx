<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理</title></head>
<body>
<h2>管理</h2>
<ul>
    <li><a href="managestudent.aspx">学生管理</a></li>
    <li><a href="manageteacher.aspx">教师管理</a></li>
    <li><a href="managecourse.aspx">课程管理</a></li>
    <li><a href="managegrade.aspx">成绩管理</a></li>
    <li><a href="manageclass.aspx">班级管理</a></li>
    <li><a href="coursestudent.aspx">选课学生</a></li>
    <li><a href="userlist.aspx">管理员</a></li>
    <li><a href="first.aspx">退出</a></li>
</ul>
</body>
</html>
