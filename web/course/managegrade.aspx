<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.grade_manage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>成绩管理</title></head>
<body>
<form id="form1" runat="server">
<h2>成绩管理</h2>
<p><asp:DropDownList ID="Dropdownlist_way" runat="server"><asp:ListItem>学号</asp:ListItem><asp:ListItem>课程名</asp:ListItem><asp:ListItem>课号</asp:ListItem><asp:ListItem>教师号</asp:ListItem><asp:ListItem>班级号</asp:ListItem></asp:DropDownList>
   <asp:TextBox ID="Textbox_name" runat="server" /> 学期 <asp:TextBox ID="Textbox_year0" runat="server" />
   <asp:Button ID="Btn_search" runat="server" Text="查询" /></p>
<p><asp:LinkButton ID="Link_adgrd" runat="server" CausesValidation="false">录入成绩</asp:LinkButton> | <asp:LinkButton ID="Link_back" runat="server" CausesValidation="false">返回</asp:LinkButton></p>
<p><asp:Label ID="Label_note" runat="server" /></p>
<asp:DataGrid ID="Datagrid_grade" runat="server" AutoGenerateColumns="false" DataKeyField="SCID" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page" OnEditCommand="DataGrid_edit" OnCancelCommand="DataGrid_cancel" OnUpdateCommand="DataGrid_update" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="SCID" HeaderText="编号" ReadOnly="true" />
        <asp:BoundColumn DataField="Sid" HeaderText="学号" ReadOnly="true" />
        <asp:BoundColumn DataField="Sname" HeaderText="姓名" ReadOnly="true" />
        <asp:BoundColumn DataField="Sclaid" HeaderText="班级" ReadOnly="true" />
        <asp:BoundColumn DataField="Crid" HeaderText="课号" ReadOnly="true" />
        <asp:BoundColumn DataField="Crname" HeaderText="课程名" ReadOnly="true" />
        <asp:BoundColumn DataField="Tname" HeaderText="教师" ReadOnly="true" />
        <asp:BoundColumn DataField="Score" HeaderText="成绩" />
        <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
        <asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
