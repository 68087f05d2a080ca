/*
 * Drives the messaging web pages through Web sessions from MessagingSystemTests.Operator, posting
 * forms and reading the returned HTML with regular expressions, and checks stored rows with
 * Db.Scalar. The static helpers scrape alert text, select options, input values, grid rows and the
 * control names inside one grid row; MessagingSendTests calls several of them as well. Pick and
 * PickerItems follow the dialog URL that a role page button carries and work in a second window. A
 * dropdown change is sent as a postback naming that dropdown in __EVENTTARGET, so each test
 * chooses its area before its sub-area and province, as the page needs.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    // The SMS messaging application: regional rights, roles with their scopes and members, request codes.
    public class MessagingRoleTests
    {
        /// <summary>
        /// Every test here opens its pages through this, acting as "admin" unless another user is
        /// named.
        /// </summary>
        static Web Operator(string page, string user = "admin")
        {
            return MessagingSystemTests.Operator(page, user);
        }

        internal static string Alert(string page)
        {
            // Takes the text of the first alert('...') script, quoted with single or double
            // quotes, so the text itself can hold neither quote; a page with no alert gives ""
            // because a failed match's group value is empty.
            return Regex.Match(page, @"<script>alert\(['""]([^'""]*)['""]\)").Groups[1].Value;
        }

        internal static string[] Options(string page, string name)
        {
            // Singleline lets .*? span lines, and being lazy it stops at the first </select> after
            // the named one. The option texts are returned, not their values, and only options
            // that carry an attribute match; no such select gives an empty array.
            var select = Regex.Match(page, "<select [^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            return Regex.Matches(select.Groups[1].Value, "<option [^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        internal static string Value(string page, string name)
        {
            // The first input with that name is found and its value attribute is read; a missing
            // input or attribute gives "".
            string input = Regex.Match(page, "<input [^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>").Value;
            return Regex.Match(input, "value=\"([^\"]*)\"").Groups[1].Value;
        }

        // The name of the input id in the grid row that holds rowText.
        internal static string InRow(string page, string rowText, string id)
        {
            // First throws when no row holds rowText. The name must end in "$" followed by id, as
            // in "dgGU$ctl02$cb", so the full generated name can be posted back; id goes into the
            // pattern unescaped.
            string row = Regex.Matches(page, "<tr>.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(r => r.Value.Contains(rowText)).Value;
            return Regex.Match(row, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        // The first cells of the grid's rows.
        internal static string[] Rows(string page, string grid)
        {
            // Skip(1) drops the header row. From each remaining row the first cell holding plain
            // text is taken, so a cell with markup inside is passed over, and a row with no plain
            // cell gives "".
            var table = Regex.Match(page, "<table [^>]*id=\"" + grid + "\".*?</table>", RegexOptions.Singleline).Value;
            return Regex.Matches(table, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
                .Select(r => Regex.Match(r.Groups[1].Value, "<td>([^<]+)</td>").Groups[1].Value).ToArray();
        }

        // Picks items in the scope picker that the role page's button opens, then presses the button.
        static string Pick(Web role, string button, params string[] labels)
        {
            // The button's markup holds ShowDialog('url') with its quotes encoded as &#39;, and
            // the captured URL stops at the first '&'.
            string url = Regex.Match(role.Page, "name=\"" + button + "\"[^>]*ShowDialog\\(&#39;([^&]*)&#39;").Groups[1].Value;
            var picker = role.Window();
            picker.Get("/messaging/" + url);
            // Each label is matched to the checkbox just before its <label>, giving a name and
            // value pair; the pairs are flattened into the alternating name, value list that
            // Submit takes.
            var fields = labels.Select(l => Regex.Match(picker.Page, "name=\"([^\"]*)\" value=\"([^\"]*)\" /><label for=\"[^\"]*\">" + l + "<"))
                .SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Value });
            // The picker must answer OK with the script that closes the dialog; pressing the
            // button again on the role page then posts back and returns the page showing the
            // picked items.
            Assert.Contains("window.returnValue = true; window.close();", picker.Submit("btn_Ok", fields.ToArray()));
            return role.Submit(button);
        }

        static string PickerItems(Web role, string button)
        {
            string url = Regex.Match(role.Page, "name=\"" + button + "\"[^>]*ShowDialog\\(&#39;([^&]*)&#39;").Groups[1].Value;
            // Lists the picker's chk_DataList labels in page order, joined by commas, without
            // checking any of them.
            return string.Join(",", Regex.Matches(role.Window().Get("/messaging/" + url), "<label for=\"chk_DataList_\\d+\">([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void RegionalRightsAreGrantedToHRUsersAndLimitWhatTheySee()
        {
            // Before any right is granted, lilei's search of the user list does not show liuyang.
            Assert.Empty(Regex.Matches(Operator("UserInfoList.aspx", "lilei").Submit("btn_select"), "<td>liuyang</td>"));
            var web = Operator("UserRight.aspx");
            web.Submit(null, "__EVENTTARGET", "ddl_Area", "ddl_Area", "01");
            web.Submit(null, "__EVENTTARGET", "ddl_SubArea", "ddl_SubArea", "0102");
            // Sub-area 0102 leaves only 河北 after the prompt entry.
            Assert.Equal(new[] { "--请选择--", "河北" }, Options(web.Page, "ddl_Province"));
            // another area takes the chosen sub-area's province and below with it
            web.Submit(null, "__EVENTTARGET", "ddl_Province", "ddl_Province", "130");
            web.Submit(null, "__EVENTTARGET", "ddl_Area", "ddl_Area", "02");
            Assert.Empty(Options(web.Page, "ddl_Province"));
            Assert.Empty(Options(web.Page, "ddl_CityArea"));
            web.Submit(null, "__EVENTTARGET", "ddl_Area", "ddl_Area", "01");
            web.Submit(null, "__EVENTTARGET", "ddl_SubArea", "ddl_SubArea", "0102");
            // The search for "LI" fills the list of users waiting to be added; adding one moves it
            // to the granted list.
            web.Submit("btn_search", "txt_user", "LI");
            Assert.Equal(new[] { "李雷" }, Options(web.Page, "lib_WaitAdd"));
            web.Submit("btn_Add", "lib_WaitAdd", "lilei");
            Assert.Equal(new[] { "李雷" }, Options(web.Page, "lib_HadAdd"));
            Assert.Empty(Options(web.Page, "lib_WaitAdd"));
            // Saving twice still leaves one AREA and one SUBAREA row, which the check below shows;
            // string_agg orders by Type, so AREA comes before SUBAREA.
            web.Submit("btn_Save");
            web.Submit("btn_Save");
            Assert.Equal("AREA:01,SUBAREA:0102", Db.Scalar("messaging", "select string_agg(Type || ':' || Value, ',' order by Type) from SMS_UserRight where UserID='lilei'"));

            var again = Operator("UserRight.aspx");
            again.Submit(null, "__EVENTTARGET", "ddl_Area", "ddl_Area", "01");
            // Searching with area 01 alone finds the user whose rights include that area.
            Assert.Equal(new[] { "李雷" }, Options(again.Submit("btn_ResultSearch"), "lib_HadAdd"));
            // Once the right is granted, lilei's search shows liuyang.
            Assert.Contains("<td>liuyang</td>", Operator("UserInfoList.aspx", "lilei").Submit("btn_select"));
            // The right is removed so that the first assertion holds on the next run.
            Db.Scalar("messaging", "delete from SMS_UserRight where UserID='lilei'");
        }

        [Fact]
        public void RightsQueryListsHRUsersWithTheirRightsAndExportsThem()
        {
            var web = Operator("UserRight_query.aspx");
            web.Submit(null, "__EVENTTARGET", "ddl_Area", "ddl_Area", "02");
            string page = web.Submit("btn_Query");
            // One row of the grid carries the user, the region names and the right's type and
            // value.
            Assert.Contains("<td>wangming</td><td>王明</td><td>华东大区</td><td>上海分区</td><td>上海</td><td>上海城区</td><td>上海市</td><td>AREA</td><td>02</td>", page);
            Assert.Equal("1", Regex.Match(page, "id=\"lbl_DataCount\">(\\d+)<").Groups[1].Value);
            // bt_Reset clears the area filter, so a user of another area is listed again.
            web.Submit("bt_Reset");
            Assert.Contains("<td>lilei</td>", web.Submit("btn_Query"));

            // The export filtered by name returns a sheet whose bytes are read as GB2312; it keeps
            // the header row and only the matching users.
            web.Submit("Bt_Excel", "txt_UserName", "王");
            string sheet = Encoding.GetEncoding("gb2312").GetString(web.Body);
            Assert.Contains("<td>工号</td><td>姓名</td>", sheet);
            Assert.Contains("<td>wangming</td>", sheet);
            Assert.DoesNotContain("<td>lilei</td>", sheet);

            // A user who is not an administrator is sent to the error page.
            var refused = Operator("UserRight_query.aspx", "wangming");
            Assert.Equal("/messaging/error.aspx", refused.Url);
            Assert.Contains("您不是管理员,页面拒绝访问", refused.Page);
            // nor does the administrator's page posted back from his session answer him
            web.Get("/messaging/UserRight_query.aspx");
            refused.Open(web);
            refused.Submit("btn_Query");
            Assert.Equal("/messaging/error.aspx", refused.Url);
        }

        [Fact]
        public void RolesAreAddedWithTheirScopesEditedAndDeleted()
        {
            // A unique name keeps reruns from hitting the duplicate-name check.
            string name = Web.Unique("角色");
            var web = Operator("RoleList.aspx");
            web.Submit("btn_Add");
            Assert.Equal("/messaging/RoleDataEdit.aspx", web.Url);
            Assert.Equal(new[] { "高(立即发送)", "中", "低" }, Options(web.Page, "ddl_SendLevel"));
            // HR is picked before CRM, yet the list holds CRM first, so the order comes from the
            // picker's page and not from the order of picking.
            Assert.Equal("客户关系系统,人力资源系统", Value(Pick(web, "btn_System", "人力资源系统", "客户关系系统"), "txt_SystemIDList"));
            Pick(web, "btn_Area", "华北大区");
            // After 华北大区 is picked, the sub-area picker offers only that area's sub-areas.
            Assert.Equal("京津分区,河北分区", PickerItems(web, "btn_Subarea"));
            Assert.Equal("京津分区", Value(Pick(web, "btn_Subarea", "京津分区"), "txt_SubareaIDList"));
            // Picking a second area keeps both areas but clears the chosen sub-areas.
            string east = Pick(web, "btn_Area", "华东大区");
            Assert.Equal("华北大区,华东大区", Value(east, "txt_AreaIDList"));
            Assert.Equal("", Value(east, "txt_SubareaIDList"));
            Pick(web, "btn_Type", "VIP客户");
            // With type VIP客户 chosen, the level picker offers only that type's levels, shown as
            // type-level.
            Assert.Equal("VIP客户-普通客户,VIP客户-重要客户", PickerItems(web, "btn_Level"));
            Pick(web, "btn_Level", "VIP客户-重要客户");

            // Checks run in this order: blank name, then a non-integer limit, then a name already
            // in use.
            Assert.Equal("角色名称不能为空。", Alert(web.Submit("btn_Save", "txt_RoleName", " ")));
            Assert.Equal("短信发送限量不是合法的整数。", Alert(web.Submit("btn_Save", "txt_RoleName", name, "txt_SendLimitCount", "many")));
            Assert.Equal("角色名称已存在。", Alert(web.Submit("btn_Save", "txt_RoleName", "华东发送员", "txt_SendLimitCount", "5")));
            web.Submit("btn_Save", "txt_RoleName", name, "ddl_SendLevel", "1", "txt_SendLimitCount", "100");
            Assert.Equal("/messaging/RoleList.aspx", web.Url);
            Assert.Contains("<td>" + name + "</td><td>高(立即发送)</td><td>有效</td><td>100</td>", web.Page);
            // Stored as codes: systems CRM,HR, areas 01,02, an empty sub-area list after the area
            // change, and the level without its type prefix.
            Assert.Equal("CRM,HR|01,02||VIP客户|重要客户", Db.Scalar("messaging", "select concat(SystemIDList,'|',AreaIDList,'|',SubareaIDList,'|',TypeList,'|',LevelList) from SMS_RoleInfo where RoleName=@p0", name));

            // The edit page reloads the stored scope into its fields.
            web.PostBack("修改", name);
            Assert.Equal("客户关系系统,人力资源系统", Value(web.Page, "txt_SystemIDList"));
            web.Submit("btn_Save", "ddl_IsValid", "0", "txt_SendLimitCount", "200");
            Assert.Contains("<td>" + name + "</td><td>高(立即发送)</td><td>无效</td><td>200</td>", web.Page);
            // The newest edit log entry keeps the old limit of 100.
            Assert.Contains("发送限制:100", (string)Db.Scalar("messaging", "select OldInfo from SMS_Log where OperatorObj='RoleDataEdit' and OperatorType='修改' order by ID desc limit 1"));
            // Part of the name together with the invalid state finds only this role.
            string invalid = web.Submit("btn_Query", "txt_RoleName", name.Substring(2), "ddl_Isvalid", "0");
            Assert.Single(Rows(invalid, "dg_RoleList"));
            Assert.Contains("<td>" + name + "</td>", invalid);

            // a delete posted back from a non-administrator's session is refused
            var outsider = Operator("Default.aspx", "wangming");
            outsider.Open(web);
            // The delete button's generated name is taken from the admin's grid row for this role.
            outsider.Submit(InRow(web.Page, name, "btn_Del"));
            Assert.Equal("/messaging/error.aspx", outsider.Url);
            // The role is still listed after the refused delete.
            Assert.Contains("<td>" + name + "</td>", web.Submit("btn_Query"));
            Assert.Equal("删除成功。", Alert(web.Submit(InRow(web.Page, name, "btn_Del"))));
            Assert.DoesNotContain(name, web.Page);
        }

        [Fact]
        public void RoleMembersAreFoundByRegionAndTypeAddedAndRemoved()
        {
            // The role row is inserted directly with a unique name and no members, and its new ID
            // is read back.
            string role = Db.Scalar("messaging", "insert into SMS_RoleInfo (RoleName, IsValid, SendLimitCount) values (@p0, 1, 0); select scope_identity()", Web.Unique("成员")).ToString();
            var config = Operator("UserAreaConfig.aspx?RoleID=" + role);
            Assert.Empty(Rows(config.Page, "dg_UserRelation"));
            // The member search dialog's URL is taken from the dialog('#','url') call in the page
            // markup.
            string url = Regex.Match(config.Page, "dialog\\(&#39;#&#39;,&#39;([^&]*)&#39;").Groups[1].Value;
            var search = config.Window();
            search.Get("/messaging/" + url);
            search.Submit(null, "__EVENTTARGET", "ddl_Area", "ddl_Area", "01");
            // Area 01 lists three users.
            Assert.Equal(new[] { "admin", "lilei", "liuyang" }, Rows(search.Submit("btn_Query"), "dg_UserRelation"));
            // Adding with no row checked is refused.
            Assert.Equal("请选择要添加的用户。", Alert(search.Submit("btn_AddSelected")));
            Assert.Equal("成功添加1个用户。", Alert(search.Submit("btn_AddSelected", InRow(search.Page, "lilei", "chk_One"), "on")));
            // A user once added no longer appears in the search results.
            Assert.Equal(new[] { "admin", "liuyang" }, Rows(search.Page, "dg_UserRelation"));
            search.Submit(null, "__EVENTTARGET", "ddl_SystemInfo", "ddl_SystemInfo", "CRM");
            search.Submit("btn_Query");
            // btn_AddNew adds one more user after the system change to CRM, which brings the role
            // to two members.
            Assert.Equal("成功添加1个用户。", Alert(search.Submit("btn_AddNew")));

            Assert.Equal(new[] { "lilei", "liuyang" }, Rows(config.Submit("btn_Query"), "dg_UserRelation"));
            config.Submit(null, "__EVENTTARGET", "ddl_SystemInfo", "ddl_SystemInfo", "HR");
            // System HR with user type 0102 leaves lilei alone.
            Assert.Equal(new[] { "lilei" }, Rows(config.Submit("btn_Query", "ddl_UserType", "0102"), "dg_UserRelation"));
            // The page is loaded again so the system and type filters no longer apply.
            config.Get("/messaging/UserAreaConfig.aspx?RoleID=" + role);
            Assert.Equal("删除成功。", Alert(config.Submit(InRow(config.Submit("btn_Query"), "lilei", "btn_Del"))));
            Assert.Equal(new[] { "liuyang" }, Rows(config.Page, "dg_UserRelation"));
            // DeleteAll removes the one member left, leaving the grid empty.
            Assert.Equal("已删除1个用户。", Alert(config.Submit("btn_DeleteAll")));
            Assert.Empty(Rows(config.Page, "dg_UserRelation"));
        }

        [Fact]
        public void RequestCodesAreAddedViewedEditedAndDeleted()
        {
            Assert.Contains("href=\"RequestCodeInfoEdit.aspx\"", Operator("RequestCodeInfoList.aspx").Page);
            string code = Web.Unique("Q");
            var web = Operator("RequestCodeInfoEdit.aspx");
            // The existing code CX is listed; it serves the duplicate check below.
            Assert.Contains("<td>CX</td>", web.Page);
            web.Submit("btn_add");
            // Checks run in this order: blank code, then no system chosen (-1), then a code
            // already in use.
            Assert.Equal("代码编号不能为空!", Alert(web.Submit("btn_submit", "txt_SMSCode", " ", "dpl_System", "HR")));
            Assert.Equal("请选择系统所在系统!", Alert(web.Submit("btn_submit", "txt_SMSCode", code, "dpl_System", "-1")));
            Assert.Equal("该代码已经存在,请更换!", Alert(web.Submit("btn_submit", "txt_SMSCode", "CX", "dpl_System", "HR")));
            Assert.Equal("提交成功!", Alert(web.Submit("btn_submit", "txt_SMSCode", code, "txt_SMSContent", "余额查询", "dpl_System", "HR", "dpl_type", "1")));
            Assert.Contains("<td>" + code + "</td><td>余额查询</td><td>是</td><td>人力资源系统</td>", web.Page);
            // concat turns a null SMSSQL into an empty string, so a code with no SQL reads as
            // "content|".
            Func<object> texts = () => Db.Scalar("messaging", "select concat(SMSContent, '|', SMSSQL) from SMS_RequestCodeInfo where SMSCode=@p0", code);
            Assert.Equal("余额查询|", texts());

            Assert.Contains("id=\"lbl_SMSContent\">余额查询<", web.Submit(InRow(web.Page, code, "btn_view")));
            web.Submit(InRow(web.Page, code, "btn_Update"));
            // On edit the code field is disabled, so the code cannot be changed.
            Assert.Contains("disabled", Regex.Match(web.Page, "<input [^>]*name=\"txt_SMSCode\"[^>]*>").Value);
            // The SQL text keeps its newline, as the stored value below shows.
            Assert.Equal("提交成功!", Alert(web.Submit("btn_submit", "txt_SMSContent", "余额", "txt_SMSSql", "select 1\nfrom x", "dpl_System", "CRM", "dpl_type", "0")));
            Assert.Contains("<td>" + code + "</td><td>余额</td><td>否</td><td>客户关系系统</td>", web.Page);
            web.Submit(InRow(web.Page, code, "btn_Update"));
            // Submitting the edit form unchanged keeps content, SQL and newline as stored.
            Assert.Equal("提交成功!", Alert(web.Submit("btn_submit")));
            Assert.Equal("余额|select 1\nfrom x", texts());

            web.Submit(InRow(web.Page, code, "btn_Del"));
            Assert.DoesNotContain("<td>" + code + "</td>", web.Page);
            // The delete writes exactly one log entry naming the code.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("messaging", "select count(*) from SMS_Log where OperatorContent=@p0", "删除短信代码" + code)));
        }
    }
}
