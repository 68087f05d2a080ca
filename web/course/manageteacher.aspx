<%@ Page Language="C#" AutoEventWireup="false" Inherits="sms.teacher" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>教师管理</title></head>
<body>
<form id="form1" runat="server">
<h2>教师管理</h2>
<p>工号 <asp:TextBox ID="Tbx_id" runat="server" /> 姓名 <asp:TextBox ID="Tbx_name" runat="server" />
   <asp:Button ID="Btn_search" runat="server" Text="查询" /> <asp:LinkButton ID="LinkButton1" runat="server" CausesValidation="false">全部</asp:LinkButton> | <asp:LinkButton ID="Linkbutton2" runat="server" CausesValidation="false">添加教师</asp:LinkButton></p>
<p><asp:Button ID="Button_back" runat="server" Text="返回" /> <asp:Button ID="Btn_exit" runat="server" Text="退出" /></p>
<p><asp:Label ID="Lbl_note" runat="server" /></p>
<asp:DataGrid ID="Datagrid_teacher" runat="server" AutoGenerateColumns="false" DataKeyField="Tid" AllowPaging="true" PageSize="10" OnPageIndexChanged="DataGrid_Page" OnEditCommand="DataGrid_edit" OnCancelCommand="DataGrid_cancel" OnUpdateCommand="DataGrid_update" OnDeleteCommand="DataGrid_delete">
    <Columns>
        <asp:BoundColumn DataField="Tid" HeaderText="工号" ReadOnly="true" />
        <asp:BoundColumn DataField="Tname" HeaderText="姓名" />
        <asp:BoundColumn DataField="Tcol" HeaderText="学院" />
        <asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
        <asp:ButtonColumn Text="删除" CommandName="Delete" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
