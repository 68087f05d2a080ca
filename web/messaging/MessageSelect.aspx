<%@ Page Language="C#" AutoEventWireup="false" Inherits="SMS.UI.MessageSelect" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.Web" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>已发短信查询</title>
<script>
// 在新窗口中打开url (短信内容)
function dialog(target, url, title, width, height) {
    window.open(url, 'MessageDetail', 'width=' + width + ',height=' + height);
    return false;
}
</script>
</head>
<body>
<form id="Form1" runat="server">
<h2>已发短信查询</h2>
<p>系统 <asp:DropDownList ID="dpl_System" runat="server" AutoPostBack="true" /> 类型 <asp:DropDownList ID="dpl_type" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="ddl_type" runat="server" /></p>
<p>区域 <asp:DropDownList ID="dpl_area" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_SubArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="dpl_Province" runat="server" AutoPostBack="true" /> <asp:DropDownList ID="dpl_CityArea" runat="server" AutoPostBack="true" />
   <asp:DropDownList ID="dpl_City" runat="server" /></p>
<p>用户 <asp:TextBox ID="txt_UserID" runat="server" /> 姓名 <asp:TextBox ID="txt_UserName" runat="server" />
   状态 <asp:DropDownList ID="dpl_SendStatus" runat="server"><asp:ListItem Value="-1">全部</asp:ListItem><asp:ListItem Value="0">待发送</asp:ListItem><asp:ListItem Value="1">成功</asp:ListItem><asp:ListItem Value="2">失败</asp:ListItem></asp:DropDownList></p>
<p>发送日期 <asp:TextBox ID="txt_StartTime" runat="server" /> 至 <asp:TextBox ID="txt_EndTime" runat="server" />
   <asp:DropDownList ID="dpl_Year" runat="server" /> <asp:DropDownList ID="dpl_Month" runat="server"><asp:ListItem Value="01">1月</asp:ListItem><asp:ListItem Value="02">2月</asp:ListItem><asp:ListItem Value="03">3月</asp:ListItem><asp:ListItem Value="04">4月</asp:ListItem><asp:ListItem Value="05">5月</asp:ListItem><asp:ListItem Value="06">6月</asp:ListItem><asp:ListItem Value="07">7月</asp:ListItem><asp:ListItem Value="08">8月</asp:ListItem><asp:ListItem Value="09">9月</asp:ListItem><asp:ListItem Value="10">10月</asp:ListItem><asp:ListItem Value="11">11月</asp:ListItem><asp:ListItem Value="12">12月</asp:ListItem></asp:DropDownList></p>
<p><asp:CheckBox ID="chk_" runat="server" Text="按区域名称查询" />
   <asp:DropDownList ID="dpl_AreaType" runat="server"><asp:ListItem Value="0">大区</asp:ListItem><asp:ListItem Value="1">分区</asp:ListItem><asp:ListItem Value="2">省份</asp:ListItem><asp:ListItem Value="3">地市</asp:ListItem><asp:ListItem Value="4">城市</asp:ListItem></asp:DropDownList>
   <asp:TextBox ID="txt_areatype" runat="server" /> <asp:Button ID="btn_select" runat="server" Text="查询" /></p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundColumn DataField="UserID" HeaderText="用户" />
        <asp:BoundColumn DataField="UserName" HeaderText="姓名" />
        <asp:BoundColumn DataField="UserMobile" HeaderText="手机" />
        <asp:BoundColumn DataField="SystemName" HeaderText="系统" />
        <asp:BoundColumn DataField="SendTime" HeaderText="发送时间" />
        <asp:BoundColumn DataField="SendStatus" HeaderText="状态" />
        <asp:BoundColumn DataField="Area" HeaderText="大区" />
        <asp:BoundColumn DataField="ID" HeaderText="编号" />
        <asp:TemplateColumn><ItemTemplate><asp:Button ID="btn_Detail" runat="server" Text="内容" /></ItemTemplate></asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" />
</form>
</body>
</html>
