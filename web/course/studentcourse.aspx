<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.course_student" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的课程</title></head>
<body>
<form id="form1" runat="server">
<h2>我的课程</h2>
<p><asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false">个人信息</asp:LinkButton> | <asp:LinkButton ID="LinkButton2" runat="server" CausesValidation="false">我的成绩</asp:LinkButton> | <asp:LinkButton ID="LinkButton3" runat="server" CausesValidation="false">选课</asp:LinkButton> | <asp:LinkButton ID="LinkButton4" runat="server" CausesValidation="false">修改密码</asp:LinkButton></p>
<p>课号 <asp:TextBox ID="Tbx_id" runat="server" /> 课程名 <asp:TextBox ID="Tbx_name" runat="server" />
   <asp:Button ID="Btn_search" runat="server" Text="查询" /> <asp:Button ID="Button_all" runat="server" Text="全部" />
   <asp:Button ID="Btn_exit" runat="server" Text="退出" /></p>
<p><asp:Label ID="Lbl_note" runat="server" /></p>
<asp:DataGrid ID="Datagridd_course" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page">
    <Columns>
        <asp:BoundColumn DataField="Crid" HeaderText="课号" />
        <asp:BoundColumn DataField="Crname" HeaderText="课程名" />
        <asp:BoundColumn DataField="Crper" HeaderText="学时" />
        <asp:BoundColumn DataField="Crcre" HeaderText="学分" />
        <asp:BoundColumn DataField="Crkind" HeaderText="类别" />
        <asp:BoundColumn DataField="Crelse" HeaderText="备注" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
