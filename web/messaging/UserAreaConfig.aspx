<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserAreaConfig" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>角色用户</title>
<script>
// 在新窗口中打开url (角色用户筛选)
function dialog(target, url, title, width, height) {
    window.open(url, 'UserAreaSearch', 'width=' + width + ',height=' + height + ',scrollbars=yes');
    return false;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h2>角色用户</h2>
<p>区域 <asp:DropDownList ID="ddl_Area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="ddl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_City" runat="server" /></p>
<p>系统 <asp:DropDownList ID="ddl_SystemInfo" runat="server" AutoPostBack="true" /> 用户类型 <asp:DropDownList ID="ddl_UserType" runat="server" /></p>
<p>用户 <asp:TextBox ID="txt_UserId" runat="server" /> 姓名 <asp:TextBox ID="txt_UserName" runat="server" /></p>
<p><asp:Button ID="btn_Query" runat="server" Text="查询" /> <asp:Button ID="btn_AddNew" runat="server" Text="添加用户" />
   <asp:Button ID="btn_DeleteAll" runat="server" Text="清空" /> <asp:Button ID="btn_Back" runat="server" Text="返回" /></p>
<asp:DataGrid ID="dg_UserRelation" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="UserTypeID" HeaderText="用户类型" />
        <asp:BoundColumn DataField="Area" HeaderText="大区" />
        <asp:BoundColumn DataField="Province" HeaderText="省份" />
        <asp:BoundColumn DataField="City" HeaderText="城市" />
        <asp:TemplateColumn><ItemTemplate><asp:Button ID="btn_Del" runat="server" CommandName="D" Text="删除" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<p>共 <asp:Label ID="lbl_DataCount" runat="server" /> 条, <asp:Label ID="lbl_PageCount" runat="server" /> 页, 第 <asp:DropDownList ID="ddl_PageNo" runat="server" AutoPostBack="true" /> 页</p>
</form>
</body>
</html>
