<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserAreaSearch" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>角色用户筛选</title>
<script>
// 表格的全选框: 选中或取消每行的选择框
function selectAll(gridId) {
    var inputs = document.getElementById(gridId).getElementsByTagName('input');
    for (var i = 1; i < inputs.length; i++) if (inputs[i].type == 'checkbox') inputs[i].checked = inputs[0].checked;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h2>角色用户筛选</h2>
<p>区域 <asp:DropDownList ID="ddl_Area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_City" runat="server" /></p>
<p>系统 <asp:DropDownList ID="ddl_SystemInfo" runat="server" AutoPostBack="true" /> 用户类型 <asp:DropDownList ID="ddl_UserType" runat="server" /></p>
<p>用户 <asp:TextBox ID="txt_UserId" runat="server" /> 姓名 <asp:TextBox ID="txt_UserName" runat="server" /></p>
<p><asp:Button ID="btn_Query" runat="server" Text="查询" /> <asp:Button ID="btn_AddSelected" runat="server" Text="添加选中的用户" />
   <asp:Button ID="btn_AddNew" runat="server" Text="添加全部查询结果" /></p>
<asp:DataGrid ID="dg_UserRelation" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateColumn>
            <HeaderTemplate><asp:CheckBox ID="chk_All" runat="server" /></HeaderTemplate>
            <ItemTemplate><asp:CheckBox ID="chk_One" runat="server" /></ItemTemplate>
        </asp:TemplateColumn>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="UserTypeID" HeaderText="用户类型" />
        <asp:BoundColumn DataField="Area" HeaderText="大区" />
        <asp:BoundColumn DataField="Province" HeaderText="省份" />
        <asp:BoundColumn DataField="City" HeaderText="城市" />
    </Columns>
</asp:DataGrid>
<p>共 <asp:Label ID="lbl_DataCount" runat="server" /> 条, <asp:Label ID="lbl_PageCount" runat="server" /> 页, 第 <asp:DropDownList ID="ddl_PageNo" runat="server" AutoPostBack="true" /> 页</p>
</form>
</body>
</html>
