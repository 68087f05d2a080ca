/*
 * Exercises group management, recipient choice and sending, message history, paging and the
 * statistics pages, using the scraping helpers of MessagingRoleTests and the sessions from
 * MessagingSystemTests.Operator. Group creates a group for an operator through the pages and gives
 * it two members whose mobiles 13700000001 and 13700000002 later tests depend on. Several tests
 * write history rows with Db.Scalar, and some first delete older rows, so that counts, paging and
 * totals come out as expected; the names made with Web.Unique keep reruns apart.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    // The SMS messaging application: groups, choosing recipients, sending, history and statistics.
    public class MessagingSendTests
    {
        /// <summary>
        /// Opens pages as "admin" unless another user is named.
        /// </summary>
        static Web Operator(string page, string user = "admin")
        {
            return MessagingSystemTests.Operator(page, user);
        }

        /// <summary>
        /// These three delegate to the MessagingRoleTests helpers of the same name.
        /// </summary>
        static string Alert(string page) { return MessagingRoleTests.Alert(page); }
        static string[] Rows(string page, string grid) { return MessagingRoleTests.Rows(page, grid); }
        static string InRow(string page, string rowText, string id) { return MessagingRoleTests.InRow(page, rowText, id); }

        // A group of the operator with two members, added through the pages; answers the members' page.
        static Web Group(string user, string name)
        {
            // The group is created, its link is followed to the members page, and g1 and g2 are
            // added; the returned session is left on SMSGroupUsers.aspx.
            var web = Operator("SMSGroupInfo.aspx", user);
            web.Submit("Bt_AddGroup", "tb_GroupName", name);
            web.PostBack(name);
            Assert.Equal("/messaging/SMSGroupUsers.aspx", web.Url);
            Assert.Equal("添加成功！", Alert(web.Submit("bt_Add", "tb_userid", "g1", "tb_user", "赵一", "tb_mobile", "13700000001", "cb_ISopen", "on")));
            Assert.Equal("添加成功！", Alert(web.Submit("bt_Add", "tb_userid", "g2", "tb_user", "钱二", "tb_mobile", "13700000002", "tb_postion", "经理", "cb_ISopen", "on")));
            return web;
        }

        [Fact]
        public void GroupsAreAddedRenamedAndDeleted()
        {
            // A unique operator and group name keep reruns from hitting the duplicate-name check.
            string user = Web.Unique("op"), name = Web.Unique("组");
            var web = Operator("SMSGroupInfo.aspx", user);
            Assert.Equal("组名不能为空！", Alert(web.Submit("Bt_AddGroup", "tb_GroupName", " ")));
            web.Submit("Bt_AddGroup", "tb_GroupName", name);
            Assert.Equal("组名重复！", Alert(web.Submit("Bt_AddGroup", "tb_GroupName", name)));
            Assert.Contains(">" + name + "</a>", web.Page);

            web.PostBack("修改", name);
            Assert.Equal(name, MessagingRoleTests.Value(web.Page, "tb_GroupName"));
            // A null value appears to uncheck the box; the IsValid of 0 read below confirms the
            // group was made invalid.
            web.Submit("Bt_AddGroup", "tb_GroupName", "改" + name, "cb_IsValid", null);
            Assert.Contains(">改" + name + "</a>", web.Page);
            // The rename logs the old name against the new one.
            Assert.Equal(name, Db.Scalar("messaging", "select OldInfo from SMS_Log where OperatorObj='SMSGroupInfo' and NewInfo=@p0", "改" + name));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("messaging", "select IsValid from SMS_Group where GroupName=@p0", "改" + name)));

            web.PostBack("删除", "改" + name);
            Assert.DoesNotContain(name, web.Page);
        }

        [Fact]
        public void GroupMembersAreAddedEditedRemovedUploadedAndDownloaded()
        {
            var web = Group(Web.Unique("op"), Web.Unique("组"));
            string members = "/messaging/SMSGroupUsers.aspx?GID=" + Regex.Match(web.Page, "GID=(\\d+)").Groups[1].Value;
            // A seven-digit mobile is refused, and so is g2's mobile a second time.
            Assert.Equal("添加失败可能手机号格式错误或重复！", Alert(web.Submit("bt_Add", "tb_user", "孙三", "tb_mobile", "1370000")));
            Assert.Equal("添加失败可能手机号格式错误或重复！", Alert(web.Submit("bt_Add", "tb_user", "孙三", "tb_mobile", "13700000002")));
            web.Submit(null, "__EVENTTARGET", "ddl_Page", "ddl_Page", "1");
            Assert.Equal(new[] { "g1", "g2" }, Rows(web.Page, "dgGU"));

            // EditBoxes gives the grid's edit inputs; the second and third of them take the new
            // name and the new mobile.
            web.PostBack("修改", "13700000002");
            var boxes = web.EditBoxes();
            Assert.Equal("保存成功！", Alert(web.PostBack("保存", null, boxes[1], "钱二二", boxes[2], "13700000003")));
            Assert.Matches("钱二二</td><td>\\s*<span[^>]*>13700000003<", web.Page);
            Assert.Equal("删除成功！", Alert(web.PostBack("删除", "13700000001")));
            Assert.Equal(new[] { "g2" }, Rows(web.Page, "dgGU"));

            web.Submit("bt_DownT");
            // The template is UTF-16 with a byte order mark and a tab-separated header.
            string template = Encoding.Unicode.GetString(web.Body);
            Assert.StartsWith("\uFEFF工号\t姓名\t手机\t职位", template);
            web.Get(members);
            // Two rows follow the header, and the second carries a mobile that is too short.
            byte[] upload = Encoding.Unicode.GetBytes(template + "u1\t孙三\t13700000004\t\r\nu2\t李四\t1370000\t\r\n");
            // The extension is checked first, so the same bytes sent as .txt are refused.
            Assert.Equal("文件类型必须为.HEX!", Alert(web.PostFiles(members, MessagingUserTests.Flatten(web, "Bt_upload", "上传"), "Fileup", "group.txt", upload)));
            string page = web.PostFiles(members, MessagingUserTests.Flatten(web, "Bt_upload", "上传"), "Fileup", "group.HEX", upload);
            Assert.Equal("上传成功！", Alert(page));
            // Only u1 is added, because u2's mobile is invalid.
            Assert.Equal(new[] { "g2", "u1" }, Rows(page, "dgGU"));

            // a row of the second page is the one edited
            string more = template;
            // Adds v10 to v19 with mobiles 13700000110 to 13700000119; with g2 and u1 that makes
            // 12 members, so page 2 holding only v18 and v19 shows that a page lists 10.
            for (int i = 10; i < 20; i++)
                more += "v" + i + "\t周" + i + "\t137000001" + i + "\t\r\n";
            web.PostFiles(members, MessagingUserTests.Flatten(web, "Bt_upload", "上传"), "Fileup", "more.HEX", Encoding.Unicode.GetBytes(more));
            web.Submit(null, "__EVENTTARGET", "ddl_Page", "ddl_Page", "2");
            Assert.Equal(new[] { "v18", "v19" }, Rows(web.Page, "dgGU"));
            // The member on page 2 opens in edit mode with its own mobile.
            web.PostBack("修改", "13700000119");
            Assert.Contains("value=\"13700000119\"", web.Page);
            // after 取消, 修改 opens the member of the page shown
            web.PostBack("取消");
            web.PostBack("修改", "13700000003");
            Assert.Contains("value=\"13700000003\"", web.Page);

            // the group's name is shown as it is written
            Assert.Contains(">研发&amp;测试</span>", web.Get(members + "&G=" + Uri.EscapeDataString("研发&测试")));
        }

        [Fact]
        public void RecipientsAreChosenFromUsersAndGroupsThenOneMessageIsQueuedToThem()
        {
            string user = "admin";
            // The admin gets a new group whose two members are added as recipients below.
            Group(user, Web.Unique("组"));
            var send = Operator("SendMessage.aspx", user);
            send.Submit("Button4");
            Assert.Contains("return Show();", send.Page);
            Assert.DoesNotContain("name=\"txt_UserMobile\"", send.Page);
            // The mobile field appears only after btn_Add.
            Assert.Contains("name=\"txt_UserMobile\"", send.Submit("btn_Add"));

            var choose = send.Window();
            // The chooser is a second window on the same session as the send page.
            choose.Get("/messaging/UserSendMessage.aspx?sys=HR");
            choose.Submit(null, "__EVENTTARGET", "dpl_System", "dpl_System", "HR");
            Assert.Equal(new[] { "admin", "lilei", "wangming" }, Rows(choose.Submit("btn_Search"), "DataGrid1"));
            choose.Submit("btn_Addlist", InRow(choose.Page, "lilei", "chk_Single"), "on");
            // An added user's checkbox is then disabled.
            Assert.Contains("disabled", Regex.Match(choose.Page, "<input [^>]*name=\"" + Regex.Escape(InRow(choose.Page, "lilei", "chk_Single")) + "\"[^>]*>").Value);
            Assert.Equal(new[] { "wangming" }, Rows(choose.Submit("btn_Search", "ddl_Product", "P01"), "DataGrid1"));
            // Choosing system type 01 resets the product filter to -1.
            choose.Submit(null, "__EVENTTARGET", "ddl_SystemType", "ddl_SystemType", "01", "ddl_Product", "-1");
            choose.Submit(null, "__EVENTTARGET", "dpl_type", "dpl_type", "0101");
            // Type 0101 fills the level list.
            Assert.Equal(new[] { "--请选择--", "普通员工", "部门经理" }, MessagingRoleTests.Options(choose.Page, "ddl_Level"));
            Assert.Empty(Rows(choose.Submit("btn_Search", "ddl_Level", "1"), "DataGrid1"));
            Assert.Equal(new[] { "wangming" }, Rows(choose.Submit("btn_Search", "ddl_Level", "2"), "DataGrid1"));
            // The chk_All postback checks every row shown, and btn_Addlist adds them.
            choose.Submit(null, "__EVENTTARGET", "chk_All", "chk_All", "on");
            choose.Submit("btn_Addlist");

            var groups = send.Window();
            groups.Get("/messaging/GroupUserSelect.aspx?sys=HR");
            // Takes the last option with a numeric value in the group list.
            string group = Regex.Matches(groups.Page, "<option value=\"(\\d+)\"").Cast<Match>().Last().Groups[1].Value;
            groups.Submit(null, "__EVENTTARGET", "ddl_Group", "ddl_Group", group);
            // CheckBox1 checks all members, and bt_Add adds them.
            groups.Submit(null, "__EVENTTARGET", "CheckBox1", "CheckBox1", "on");
            Assert.Equal("添加成功！", Alert(groups.Submit("bt_Add")));
            // Checking each member row again is refused with an alert listing the mobiles already
            // added.
            var boxes = Regex.Matches(groups.Page, "name=\"(dgGU\\$ctl\\d+\\$cb)\"").Cast<Match>().SelectMany(m => new[] { m.Groups[1].Value, "on" });
            Assert.Equal("手机号13700000001,13700000002,已经添加！", Alert(groups.Submit("bt_Add", boxes.ToArray())));

            string pending = send.PostBack("刷新");
            // Four recipients are pending: the two group members, wangming and lilei.
            Assert.Equal(new[] { "HR", "HR", "wangming", "lilei" }, Rows(pending, "DataGrid1"));
            // Filtering by one mobile finds one row; deleting it leaves the filtered grid empty.
            Assert.Equal(new[] { "HR" }, Rows(send.Submit("btn_Select", "txt_UserName", "13700000002"), "DataGrid1"));
            send.Submit(InRow(send.Page, "13700000002", "btn_Delete"));
            Assert.Empty(Rows(send.Page, "DataGrid1"));

            // Checks run in this order: no system, then blank content, then a send time already
            // past.
            Assert.Equal("请选择系统!!", Alert(send.Submit("Button3", "txt_MessageContent", "x")));
            Assert.Equal("短信内容不能为空!!", Alert(send.Submit("Button3", "ddl_System", "HR", "txt_MessageContent", " ")));
            send.Submit(null, "__EVENTTARGET", "cb_IsTime", "cb_IsTime", "on");
            Assert.Equal("定时时间必须大于当前时间!", Alert(send.Submit("Button3", "ddl_System", "HR", "txt_MessageContent", "x", "txt_Date", "2020-01-01 08:00")));
            string content = Web.Unique("明天开会");
            // Scheduled for a day later with send level 2.
            Assert.Equal("发送成功!", Alert(send.Submit("Button3", "ddl_System", "HR", "ddl_SendLevel", "2", "txt_MessageContent", content, "txt_Date", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm"))));
            Assert.Empty(Rows(send.PostBack("刷新"), "DataGrid1"));
            // Four recipients minus the deleted one gives three queued messages.
            Assert.Equal(3, Convert.ToInt32(Db.Scalar("messaging", "select count(*) from SMS_MessageSendQueue where MessageContent=@p0 and SendType=1 and SendLevelName='2'", content)));

            var history = Operator("MessageSelect.aspx", user);
            string tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            history.Submit("btn_select", "dpl_System", "HR", "txt_UserID", "wangming", "txt_StartTime", tomorrow, "txt_EndTime", tomorrow);
            // The last history row of wangming is taken; its state is still 待发送.
            string row = Regex.Matches(history.Page, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().Last(r => r.Value.Contains("<td>wangming</td>")).Value;
            Assert.Contains("<td>待发送</td><td>华东大区</td>", row);
            string id = Regex.Match(row, "MessageDetail.aspx\\?id=(\\d+)").Groups[1].Value;
            Assert.Contains(">" + content + "<", history.Window().Get("/messaging/MessageDetail.aspx?id=" + id));
            // a message is shown as it was written
            object marked = Db.Scalar("messaging", "insert into SMS_MessageReceiveHistory (UserID, MessageContent, SendTime, SystemID, IsSuccess) values ('wangming', '气温<5度 & 有雪', '2009-06-02', 'HR', 1) returning ID");
            Assert.Contains(">气温&lt;5度 &amp; 有雪<", history.Window().Get("/messaging/MessageDetail.aspx?id=" + marked));
            // the second-level type takes the users of that type only
            history.Submit(null, "__EVENTTARGET", "dpl_type", "dpl_type", "01");
            // Distinct is used because lilei can appear in more than one row.
            Assert.Equal(new[] { "lilei" }, Rows(history.Submit("btn_select", "txt_UserID", "", "ddl_type", "0102", "txt_StartTime", tomorrow, "txt_EndTime", tomorrow), "DataGrid1").Distinct());
            // A start two days ahead with no end date finds nothing.
            Assert.Empty(Rows(history.Submit("btn_select", "txt_StartTime", DateTime.Now.AddDays(2).ToString("yyyy-MM-dd"), "txt_EndTime", ""), "DataGrid1"));
            // The same search from lilei's session lists nothing.
            Assert.Empty(Rows(Operator("MessageSelect.aspx", "lilei").Submit("btn_select", "txt_StartTime", tomorrow), "DataGrid1"));

            string paged = Web.Unique("pg");
            // generate_series writes 25 history rows for one unique user.
            Db.Scalar("messaging", "insert into SMS_MessageReceiveHistory (UserID, MessageContent, SendTime, SystemID, IsSuccess) select @p0, 'x', '2009-06-01', 'HR', 1 from generate_series(1, 25)", paged);
            var admin = Operator("MessageSelect.aspx");
            // 25 rows at 20 a page give two pages, the second holding 5.
            Assert.Equal(20, Rows(admin.Submit("btn_select", "txt_UserID", paged, "txt_StartTime", "2009-06-01", "txt_EndTime", "2009-06-01"), "DataGrid1").Length);
            Assert.Contains("当前页：<font color=\"red\">1</font> /<font color=\"blue\">2</font>", admin.Page);
            Assert.Equal(5, Rows(admin.Submit(null, "__EVENTTARGET", "AspNetPager1", "__EVENTARGUMENT", "2"), "DataGrid1").Length);
            // a new search starts at its first page
            Assert.Equal(20, Rows(admin.Submit("btn_select"), "DataGrid1").Length);
            // without dates, the year and month chosen: the current one at first
            Assert.Empty(Rows(admin.Submit("btn_select", "txt_StartTime", "", "txt_EndTime", ""), "DataGrid1"));
            Assert.Equal(20, Rows(admin.Submit("btn_select", "dpl_Year", "2009", "dpl_Month", "06"), "DataGrid1").Length);
        }

        [Fact]
        public void UsersCheckedAcrossPagesAreAddedOnce()
        {
            // The prefix comes from the clock, so reruns make new user IDs.
            string prefix = "k" + DateTime.Now.Ticks % 1000000;
            // Twelve users, prefix00 to prefix11, padded to two digits, so the list runs to a
            // second page.
            Db.Scalar("messaging", "insert into SMS_UserInfo (UserID, UserName, UserMobile, SystemID, SystemName, UserTypeID) " +
                "select @p0 || lpad(i::text, 2, '0'), @p0, '13700000000', 'HR', '人力资源系统', '01' from generate_series(0, 11) i", prefix);
            var choose = Operator("UserSendMessage.aspx?sys=HR");
            choose.Submit(null, "__EVENTTARGET", "dpl_System", "dpl_System", "HR");
            choose.Submit("btn_Search", "txt_UserName", prefix);
            string first = InRow(choose.Page, prefix + "00", "chk_Single"), second = InRow(choose.Page, prefix + "01", "chk_Single");
            // checked on the first page, kept over a page change and back, the second then unchecked
            choose.Submit(null, first, "on", second, "on", "__EVENTTARGET", "AspNetPager1", "__EVENTARGUMENT", "2");
            choose.Submit(null, "__EVENTTARGET", "AspNetPager1", "__EVENTARGUMENT", "1");
            // A null value unchecks the second box as the page moves again.
            choose.Submit(null, second, null, "__EVENTTARGET", "AspNetPager1", "__EVENTARGUMENT", "2");
            choose.Submit(null, "__EVENTTARGET", "AspNetPager1", "__EVENTARGUMENT", "1");
            choose.Submit("btn_Addlist");
            // Only prefix00 reaches SendMessage, and only once.
            Assert.Equal(prefix + "00", Db.Scalar("messaging", "select string_agg(UserID, ',') from SendMessage where UserID like @p0", prefix + "%"));
            Db.Scalar("messaging", "delete from SendMessage where UserID like @p0", prefix + "%");
            Db.Scalar("messaging", "delete from SMS_UserInfo where UserID like @p0", prefix + "%");
        }

        [Fact]
        public void MonthlyAndYearlyTotalsAreCountedBySystemAreaAndSubArea()
        {
            // History before 2011 is cleared, so only the four rows below count toward 2010.
            Db.Scalar("messaging", "delete from SMS_MessageReceiveHistory where SendTime < '2011-01-01'");
            Db.Scalar("messaging", "insert into SMS_MessageReceiveHistory (UserID, MessageContent, SendTime, SystemID, IsSuccess, AreaID, Area, SubAreaID, SubArea) values " +
                "('a', 'x', '2010-03-05', 'HR', 1, '01', '华北大区', '0101', '京津分区'), ('b', 'x', '2010-03-20', 'HR', 0, '02', '华东大区', '0201', '上海分区'), " +
                "('c', 'x', '2010-03-21', 'CRM', 1, '02', '华东大区', '0202', '江苏分区'), ('d', 'x', '2010-07-01', 'HR', 1, '01', '华北大区', '0102', '河北分区')");
            var web = Operator("MessageSystemCollect.aspx");
            // Each result row becomes name:first count:second count, sorted ordinally so the
            // result does not depend on the page's order.
            Func<string, string> totals = page => string.Join(";", Regex.Matches(page, @"<tr>\s*<td>([^<]*)</td><td>(\d+)</td><td>(\d+)</td>").Cast<Match>()
                .Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value + ":" + m.Groups[3].Value).OrderBy(t => t, StringComparer.Ordinal));
            // In March 2010 HR has rows a and b, one of them successful (2:1), and CRM has c
            // (1:1), so the second number counts successful rows.
            Assert.Equal("人力资源系统:2:1;客户关系系统:1:1", totals(web.Submit("btn_select", "dpl_Type", "0", "dpl_Year", "2010", "dpl_Month", "03")));
            // For the whole year HR has a, b and d, with a and d successful (3:2).
            Assert.Equal("人力资源系统:3:2", totals(web.Submit("btn_select", "dpl_Type", "0", "dpl_Year", "2010", "dpl_Month", "-1", "dpl_System", "HR")));
            // Type 1 groups by area: 华东 holds b and c with one success, 华北 holds a and d with both
            // successful.
            Assert.Equal("华东大区:2:1;华北大区:2:2", totals(web.Submit("btn_select", "dpl_Type", "1", "dpl_Year", "2010", "dpl_Month", "-1", "dpl_System", "-1")));
            Assert.Contains(">大区名称<", web.Page);
            web.Submit(null, "__EVENTTARGET", "dpl_area", "dpl_area", "02");
            // Type 2 with sub-area 0202 in March leaves only c.
            Assert.Equal("江苏分区:1:1", totals(web.Submit("btn_select", "dpl_Type", "2", "dpl_Year", "2010", "dpl_Month", "03", "dpl_SubArea", "0202")));
        }

        [Fact]
        public void MessagesFromUsersAreListedByMobileAndDateAndExported()
        {
            // Messages before 2011 are cleared so the counts below come only from these rows.
            Db.Scalar("messaging", "delete from SMS_MessageRequireFromUser where SubmitTime < '2011-01-01'");
            Db.Scalar("messaging", "insert into SMS_MessageRequireFromUser (UserMobile, MessageContent, SubmitTime, RequestTime) values " +
                "('13811110001', 'CX', '2010-05-03 10:00', '2010-05-03 10:01'), ('13811110002', 'TD', '2010-05-31 23:00', null), ('13811110001', 'CX2', '2010-06-01 00:10', null)");
            var web = Operator("MessageFromUser.aspx");
            // The start date defaults to the first day of the current month.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM") + "-01", MessagingRoleTests.Value(web.Page, "tb_sdt"));
            // May holds the 05-03 and 05-31 23:00 messages; the 06-01 00:10 one falls outside, so
            // the count is 2.
            string page = web.Submit("bt_query", "tb_sdt", "2010-05-01", "tb_edt", "2010-05-31");
            Assert.Equal("2", Regex.Match(page, "id=\"L_Count\">(\\d+)<").Groups[1].Value);
            Assert.Matches(@"<td>1</td><td>13811110001</td><td>CX</td><td>[^<]*2010[^<]*</td>", page);
            // A partial mobile "0001" matches one message in May.
            Assert.Equal("1", Regex.Match(web.Submit("bt_query", "tb_mobile", "0001", "tb_sdt", "2010-05-01", "tb_edt", "2010-05-31"), "id=\"L_Count\">(\\d+)<").Groups[1].Value);

            // The export is refused without both dates.
            Assert.Equal("请填写起止日期！", Alert(web.Submit("bt_down", "tb_sdt", "")));
            web.Submit("bt_down", "tb_mobile", "", "tb_sdt", "2010-05-01", "tb_edt", "2010-06-30");
            string sheet = Encoding.GetEncoding("gb2312").GetString(web.Body);
            Assert.Contains("<td>手机号</td><td>消息</td><td>收到日期</td><td>获取日期</td>", sheet);
            // May to June covers all three messages.
            Assert.Equal(3, Regex.Matches(sheet, "<td>138111100").Count);
            // a message is shown as it was written
            Db.Scalar("messaging", "insert into SMS_MessageRequireFromUser (UserMobile, MessageContent, SubmitTime) values ('13811110009', '价<10 & 好', '2010-07-01 10:00')");
            web.Get("/messaging/MessageFromUser.aspx");
            Assert.Contains("<td>价&lt;10 &amp; 好</td>", web.Submit("bt_query", "tb_mobile", "", "tb_sdt", "2010-07-01", "tb_edt", "2010-07-31"));
        }
    }
}
