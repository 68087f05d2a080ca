<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.RequestCodeInfoEdit" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上行短信代码维护</title></head>
<script runat="server">
    // Mono indents what the server-side Table1 holds, the text of its multi-line boxes too: render without indenting.
    protected override void Render(HtmlTextWriter writer) { base.Render(new HtmlTextWriter(writer.InnerWriter, "")); }
</script>
<body>
<form id="Form1" runat="server">
<h2>上行短信代码维护</h2>
<p><asp:Button ID="btn_add" runat="server" Text="添加代码" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="SMSCode" HeaderText="代码" />
        <asp:BoundColumn DataField="SMSContent" HeaderText="回复内容" />
        <asp:BoundColumn DataField="IsReply" HeaderText="是否回复" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:TemplateColumn><ItemTemplate>
            <asp:Button ID="btn_view" runat="server" CommandName="v" Text="查看" />
            <asp:Button ID="btn_Update" runat="server" CommandName="u" Text="修改" />
            <asp:Button ID="btn_Del" runat="server" CommandName="d" Text="删除" />
        </ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<table id="Table1" runat="server">
    <tr id="tr_up1" runat="server"><td>代码</td><td><asp:TextBox ID="txt_SMSCode" runat="server" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txt_SMSCode" ValidationExpression="\w+" ErrorMessage="代码只能由字母和数字组成" EnableClientScript="false" /></td></tr>
    <tr id="tr_up2" runat="server"><td>回复内容</td><td><asp:TextBox ID="txt_SMSContent" runat="server" TextMode="MultiLine" /></td></tr>
    <tr id="tr_up3" runat="server"><td>执行的SQL</td><td><asp:TextBox ID="txt_SMSSql" runat="server" TextMode="MultiLine" /></td></tr>
    <tr id="tr_up4" runat="server"><td>系统</td><td id="TD1" runat="server"><asp:DropDownList ID="dpl_System" runat="server" />
        是否回复 <asp:DropDownList ID="dpl_type" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList>
        <asp:Button ID="btn_submit" runat="server" Text="提交" /></td></tr>
    <tr id="tr_view1" runat="server"><td>代码</td><td><asp:Label ID="lbl_SMSCode" runat="server" /> 是否回复: <asp:Label ID="lbl_IsReply" runat="server" /></td></tr>
    <tr id="tr_view2" runat="server"><td>回复内容</td><td><asp:Label ID="lbl_SMSContent" runat="server" /> 系统: <asp:Label ID="lbl_SystemName" runat="server" /></td></tr>
    <tr id="tr_view3" runat="server"><td>执行的SQL</td><td><asp:Label ID="lbl_SMSSQL" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
