<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.SystemUnitTimeMessageCountEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>单位时间短信数</title></head>
<body>
<form id="Form1" runat="server">
<h2>单位时间短信数</h2>
<p><asp:Button ID="btn_add" runat="server" Text="添加" CausesValidation="false" /></p>
<table id="Table1" runat="server">
    <tr id="tr_up1" runat="server"><td>编号</td><td><asp:TextBox ID="txt_ID" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_ID" ErrorMessage="请输入编号" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txt_ID" ValidationExpression="\w{1,20}" ErrorMessage="编号为字母或数字" /></td></tr>
    <tr><td>名称</td><td><asp:TextBox ID="txt_Name" runat="server" /></td></tr>
    <tr id="tr_up3" runat="server"><td>时间(秒)</td><td><asp:TextBox ID="txt_Second" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_Second" ErrorMessage="请输入时间" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txt_Second" ValidationExpression="\d+" ErrorMessage="请输入整数" /></td></tr>
    <tr><td>短信数</td><td><asp:TextBox ID="txt_Count" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_Count" ErrorMessage="请输入短信数" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txt_Count" ValidationExpression="\d+" ErrorMessage="请输入整数" /></td></tr>
    <tr><td>重发次数</td><td><asp:TextBox ID="txt_MaxTime" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txt_MaxTime" ValidationExpression="\d+" ErrorMessage="请输入整数" /></td></tr>
    <tr><td>重发间隔(分钟)</td><td><asp:TextBox ID="txt_SpaceMinute" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="txt_SpaceMinute" ValidationExpression="\d+" ErrorMessage="请输入整数" /></td></tr>
    <tr><td></td><td><asp:Button ID="btn_submit" runat="server" Text="提交" /></td></tr>
</table>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="ID" HeaderText="编号" />
        <asp:BoundColumn DataField="Name" HeaderText="名称" />
        <asp:BoundColumn DataField="PercentSecond" HeaderText="时间(秒)" />
        <asp:BoundColumn DataField="MessageCount" HeaderText="短信数" />
        <asp:BoundColumn DataField="ReSendTimes" HeaderText="重发次数" />
        <asp:BoundColumn DataField="SpaceMinute" HeaderText="重发间隔(分钟)" />
        <asp:ButtonColumn ButtonType="LinkButton" CommandName="u" Text="修改" CausesValidation="false" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
