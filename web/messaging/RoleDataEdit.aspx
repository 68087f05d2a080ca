<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.RoleDataEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>角色编辑</title>
<script>
// 选择窗口(RoleDataDisplay.aspx)代替模式对话框: 确定后按下打开它的按钮, 把选择带回本页
var dialogButton;
function ShowDialog(url) {
    dialogButton = window.event.target;
    window.open(url, 'RoleDataDisplay', 'width=420,height=520,scrollbars=yes');
    return false;
}
function DialogReturned() {
    var input = document.createElement('input');
    input.type = 'hidden'; input.name = dialogButton.name; input.value = dialogButton.value;
    document.forms[0].appendChild(input);
    document.forms[0].submit();
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h2>角色编辑</h2>
<table>
    <tr><td>角色名称</td><td><asp:TextBox ID="txt_RoleName" runat="server" /></td></tr>
    <tr><td>是否有效</td><td><asp:DropDownList ID="ddl_IsValid" runat="server"><asp:ListItem Value="1">有效</asp:ListItem><asp:ListItem Value="0">无效</asp:ListItem></asp:DropDownList></td></tr>
    <tr><td>发送级别</td><td><asp:DropDownList ID="ddl_SendLevel" runat="server" /></td></tr>
    <tr><td>短信发送限量</td><td><asp:TextBox ID="txt_SendLimitCount" runat="server" /></td></tr>
    <tr><td>系统</td><td><asp:TextBox ID="txt_SystemIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_System" runat="server" Text="选择" /></td></tr>
    <tr><td>产品组</td><td><asp:TextBox ID="txt_ProductIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_Product" runat="server" Text="选择" /></td></tr>
    <tr><td>用户类型</td><td><asp:TextBox ID="txt_TypeList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_Type" runat="server" Text="选择" /></td></tr>
    <tr><td>用户级别</td><td><asp:TextBox ID="txt_LevelList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_Level" runat="server" Text="选择" /></td></tr>
    <tr><td>大区</td><td><asp:TextBox ID="txt_AreaIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_Area" runat="server" Text="选择" /></td></tr>
    <tr><td>分区</td><td><asp:TextBox ID="txt_SubareaIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_Subarea" runat="server" Text="选择" /></td></tr>
    <tr><td>省份</td><td><asp:TextBox ID="txt_ProvinceIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_Province" runat="server" Text="选择" /></td></tr>
    <tr><td>地市</td><td><asp:TextBox ID="txt_CityAreaIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_CityArea" runat="server" Text="选择" /></td></tr>
    <tr><td>城市</td><td><asp:TextBox ID="txt_CityIDList" runat="server" ReadOnly="true" /> <asp:Button ID="btn_City" runat="server" Text="选择" /></td></tr>
</table>
<p><asp:Button ID="btn_Save" runat="server" Text="保存" /> <asp:Button ID="btn_Back" runat="server" Text="返回" /></p>
</form>
</body>
</html>
