<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.RoleDataDisplay" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择</title>
<script>
// 关闭时若已确定(window.returnValue), 通知打开本窗口的角色编辑页
window.addEventListener('pagehide', function () {
    if (window.returnValue === true && window.opener && window.opener.DialogReturned) window.opener.DialogReturned();
});
function SelectAll() {
    var inputs = document.getElementById('chk_DataList').getElementsByTagName('input');
    for (var i = 0; i < inputs.length; i++) inputs[i].checked = document.getElementById('chk_SelectAll').checked;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lbl_title" runat="server" /></h3>
<p><asp:CheckBox ID="chk_SelectAll" runat="server" Text="全选" onclick="SelectAll()" /></p>
<asp:CheckBoxList ID="chk_DataList" runat="server" />
<p><asp:Button ID="btn_Ok" runat="server" Text="确定" /> <asp:Button ID="btn_Cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
