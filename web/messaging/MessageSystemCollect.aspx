<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.MessageSystemCollect" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>短信统计</title></head>
<body>
<form id="Form1" runat="server">
<h2>短信统计</h2>
<p>按 <asp:DropDownList ID="dpl_Type" runat="server"><asp:ListItem Value="0">系统</asp:ListItem><asp:ListItem Value="1">大区</asp:ListItem><asp:ListItem Value="2">分区</asp:ListItem></asp:DropDownList>
   <asp:DropDownList ID="dpl_Year" runat="server" /> <asp:DropDownList ID="dpl_Month" runat="server"><asp:ListItem Value="-1">全年</asp:ListItem><asp:ListItem Value="01">1月</asp:ListItem><asp:ListItem Value="02">2月</asp:ListItem><asp:ListItem Value="03">3月</asp:ListItem><asp:ListItem Value="04">4月</asp:ListItem><asp:ListItem Value="05">5月</asp:ListItem><asp:ListItem Value="06">6月</asp:ListItem><asp:ListItem Value="07">7月</asp:ListItem><asp:ListItem Value="08">8月</asp:ListItem><asp:ListItem Value="09">9月</asp:ListItem><asp:ListItem Value="10">10月</asp:ListItem><asp:ListItem Value="11">11月</asp:ListItem><asp:ListItem Value="12">12月</asp:ListItem></asp:DropDownList></p>
<p>系统 <asp:DropDownList ID="dpl_System" runat="server" /> 区域 <asp:DropDownList ID="dpl_area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_SubArea" runat="server" />
   <asp:Button ID="btn_select" runat="server" Text="统计" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="Name" HeaderText="系统名称" />
        <asp:BoundColumn DataField="MessageCount" HeaderText="短信数" />
        <asp:BoundColumn DataField="SuccessCount" HeaderText="成功数" />
    </Columns>
</asp:DataGrid>
</form>
</body>
</html>
