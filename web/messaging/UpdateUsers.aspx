<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.UpdateUsers" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>批量修改用户短信接收</title></head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<h2>批量修改用户短信接收</h2>
<p>系统 <asp:DropDownList ID="dpl_System" runat="server" /> <asp:Button ID="btn_Down" runat="server" Text="下载用户" /></p>
<p>修改后的文件 <input type="file" id="up" runat="server" /> <asp:Button ID="btn_add" runat="server" Text="上传" /></p>
<p>未能修改的行:</p>
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
