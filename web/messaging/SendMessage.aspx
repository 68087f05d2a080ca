<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.SendMessage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.Web" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>群发短信</title>
<script>
// 在新窗口中打开所选的接收人选择页面(系统为发送系统)
function Show() {
    window.open(document.getElementById('ddl_UserFrom').value + '?sys=' + document.getElementById('ddl_System').value, 'UserSelect', 'width=900,height=600,scrollbars=yes');
    return false;
}
// 选择页面由列表本身选定
function ShowTxt() {
    return true;
}
function checkInfo() {
    if (document.getElementById('txt_MessageContent').value.replace(/\s/g, '') == '') { alert('短信内容不能为空!!'); return false; }
    return true;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h2>群发短信</h2>
<table>
    <tr><td>系统</td><td><asp:DropDownList ID="ddl_System" runat="server" /> 优先级 <asp:DropDownList ID="ddl_SendLevel" runat="server" /></td></tr>
    <tr><td>内容</td><td><asp:TextBox ID="txt_MessageContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" /></td></tr>
    <tr><td>定时</td><td><asp:CheckBox ID="cb_IsTime" runat="server" AutoPostBack="true" Text="定时发送" /> <asp:TextBox ID="txt_Date" runat="server" Enabled="false" /> (如 2027-01-01 09:00)</td></tr>
    <tr><td>接收人</td><td><asp:DropDownList ID="ddl_UserFrom" runat="server"><asp:ListItem Value="UserSendMessage.aspx">按条件选择用户</asp:ListItem><asp:ListItem Value="GroupUserSelect.aspx">从我的组选择</asp:ListItem></asp:DropDownList>
        <asp:Button ID="btn_chose" runat="server" Text="选择" /> <asp:LinkButton ID="LinkButton1" runat="server" Text="刷新" /> <asp:Button ID="btn_Add" runat="server" Text="添加" /></td></tr>
    <tr id="tr_MobileID" runat="server" visible="false"><td>手机号</td><td><asp:TextBox ID="txt_UserMobile" runat="server" /></td></tr>
</table>
<p><asp:Button ID="Button3" runat="server" Text="发送" /> <asp:Button ID="Button4" runat="server" Text="清空接收人" /></p>
<p>接收人 <asp:TextBox ID="txt_UserName" runat="server" /> <asp:Button ID="btn_Select" runat="server" Text="查询" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="UserPhone" HeaderText="手机" />
        <asp:TemplateColumn><ItemTemplate><asp:Button ID="btn_Delete" runat="server" CommandName="d" Text="删除" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" />
</form>
</body>
</html>
