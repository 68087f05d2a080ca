<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.grade_query" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的成绩</title></head>
<body>
<form id="form1" runat="server">
<h2>我的成绩</h2>
<p><asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false">个人信息</asp:LinkButton> | <asp:LinkButton ID="LinkButton2" runat="server" CausesValidation="false">我的课程</asp:LinkButton> | <asp:LinkButton ID="LinkButton3" runat="server" CausesValidation="false">选课</asp:LinkButton> | <asp:LinkButton ID="LinkButton4" runat="server" CausesValidation="false">修改密码</asp:LinkButton></p>
<p>学期 <asp:TextBox ID="Tbx_term" runat="server" /> 课程名 <asp:TextBox ID="Tbx_course" runat="server" />
   <asp:Button ID="Btn_ok" runat="server" Text="查询" /> <asp:Button ID="Button_all" runat="server" Text="全部" /></p>
<asp:DataGrid ID="Datagrid_grade" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="Crname" HeaderText="课程名" />
        <asp:BoundColumn DataField="Crid" HeaderText="课号" />
        <asp:BoundColumn DataField="Cryear" HeaderText="学期" />
        <asp:BoundColumn DataField="Score" HeaderText="成绩" />
        <asp:BoundColumn DataField="Crcre" HeaderText="学分" />
        <asp:BoundColumn DataField="Crkind" HeaderText="类别" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
