<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UserInfoEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>用户</title></head>
<body>
<form id="Form1" runat="server">
<h2>用户</h2>
<table>
    <tr><td>用户</td><td><asp:TextBox ID="txt_UserID" runat="server" /></td><td>姓名</td><td><asp:TextBox ID="txt_UserName" runat="server" /></td></tr>
    <tr><td>手机</td><td><asp:TextBox ID="txt_UserMobile" runat="server" /></td><td>邮件</td><td><asp:TextBox ID="txt_Email" runat="server" /></td></tr>
    <tr><td>系统</td><td><asp:DropDownList ID="dpl_System" runat="server" /></td><td>类型</td><td><asp:DropDownList ID="dpl_type" runat="server" /> <asp:DropDownList ID="DropDownList1" runat="server" /></td></tr>
    <tr><td>区域</td><td colspan="3"><asp:DropDownList ID="dpl_area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_SubArea" runat="server" AutoPostBack="true" />
        <asp:DropDownList ID="dpl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_CityArea" runat="server" AutoPostBack="true" />
        <asp:DropDownList ID="dpl_City" runat="server" /></td></tr>
    <tr><td>状态</td><td colspan="3"><asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">有效</asp:ListItem><asp:ListItem Value="0">无效</asp:ListItem></asp:RadioButtonList></td></tr>
</table>
<p><asp:Button ID="btn_Submit" runat="server" Text="提交" /> <asp:Button ID="btn_Return" runat="server" Text="返回" /></p>
<h3>短信接收</h3>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="SystemID" HeaderText="系统编号" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="SMSOpenTime" HeaderText="开通时间" />
        <asp:BoundColumn DataField="ReceiveState" HeaderText="状态" />
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton runat="server" CommandName="open" CommandArgument='<%# Eval("ID") %>' Text="关闭" /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton runat="server" CommandName="open" CommandArgument='<%# Eval("ID") %>' Text="开通" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
