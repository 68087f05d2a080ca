<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.SMSGroupUsers" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>组员</title></head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<h2>组员: <asp:Label ID="L_group" runat="server" /></h2>
<p>工号 <asp:TextBox ID="tb_userid" runat="server" /> 姓名 <asp:TextBox ID="tb_user" runat="server" /> 手机 <asp:TextBox ID="tb_mobile" runat="server" />
   职位 <asp:TextBox ID="tb_postion" runat="server" /> <asp:CheckBox ID="cb_ISopen" runat="server" Text="开通" /> <asp:Button ID="bt_Add" runat="server" Text="添加" /></p>
<p>批量导入(模板另存为Unicode文本, 扩展名改为.HEX) <input type="file" id="Fileup" runat="server" /> <asp:Button ID="Bt_upload" runat="server" Text="上传" />
   <asp:Button ID="bt_DownT" runat="server" Text="下载模板" /></p>
<p><asp:DropDownList ID="ddl_Page" runat="server" AutoPostBack="true" /></p>
<asp:DataGrid ID="dgGU" runat="server" AutoGenerateColumns="false" PageSize="10">
    <Columns>
        <asp:TemplateColumn HeaderText="工号"><ItemTemplate><%# Eval("UserID") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="uide" runat="server" Text='<%# Eval("UserID") %>' /></EditItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="姓名"><ItemTemplate><%# Eval("UserName") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="ue" runat="server" Text='<%# Eval("UserName") %>' /></EditItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="手机"><ItemTemplate><asp:Label ID="lm" runat="server" Text='<%# Eval("UserMobile") %>' /></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="me" runat="server" Text='<%# Eval("UserMobile") %>' /></EditItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="职位"><ItemTemplate><%# Eval("Position") %></ItemTemplate>
            <EditItemTemplate><asp:TextBox ID="pe" runat="server" Text='<%# Eval("Position") %>' /></EditItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn HeaderText="开通"><ItemTemplate><%# Eval("IsOpen").ToString() == "1" ? "开通" : "关闭" %></ItemTemplate>
            <EditItemTemplate><asp:CheckBox ID="cbe" runat="server" Checked='<%# Eval("IsOpen").ToString() == "1" %>' /></EditItemTemplate></asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate><asp:LinkButton ID="lbedit" runat="server" CommandName="Edit" CommandArgument='<%# Eval("GroupID") %>' Text="修改" />
                <asp:LinkButton ID="lbdel" runat="server" CommandName="Delete" CommandArgument='<%# Eval("GroupID") %>' Text="删除" /></ItemTemplate>
            <EditItemTemplate><asp:LinkButton ID="lbedit" runat="server" CommandName="Update" CommandArgument='<%# Eval("GroupID") %>' Text="保存" />
                <asp:LinkButton ID="lbcancel" runat="server" CommandName="Cancel" Text="取消" /></EditItemTemplate>
        </asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
