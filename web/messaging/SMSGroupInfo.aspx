<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.SMSGroupInfo" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的组</title></head>
<body>
<form id="Form1" runat="server">
<h2>我的组</h2>
<p>组名 <asp:TextBox ID="tb_GroupName" runat="server" /> <asp:CheckBox ID="cb_IsValid" runat="server" Text="有效" /> <asp:Button ID="Bt_AddGroup" runat="server" /></p>
<asp:DataGrid ID="dg_Group" runat="server" AutoGenerateColumns="false" DataKeyField="GroupID">
    <Columns>
        <asp:TemplateColumn HeaderText="组名"><ItemTemplate><asp:LinkButton ID="LGn" runat="server" CommandName="Select" Text='<%# Eval("GroupName") %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="有效"><ItemTemplate><asp:CheckBox ID="cb" runat="server" Enabled="false" Checked='<%# Eval("IsValid").ToString() == "1" %>' /></ItemTemplate></asp:TemplateColumn>
        <asp:ButtonColumn ButtonType="LinkButton" CommandName="E" Text="修改" />
        <asp:TemplateColumn><ItemTemplate><asp:LinkButton ID="del" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
