/*
 * Checks the user side of the messaging application: the user-type tree, the user list with its
 * filters and paging, a user's editor, the Excel bulk update, and the pages that switch a user's
 * reception of a system's messages. Pages are opened through MessagingSystemTests.Operator and
 * read back with regular expressions over the returned HTML (Alert, Users, Reception), or straight
 * from the messaging database where a page shows nothing. Users a test needs get an id with a
 * suffix taken from the clock; AddUser inserts them, and RemoveUsers deletes them at the end by
 * the same prefix.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using Xunit;

namespace SMS.Tests
{
    // The SMS messaging application: the user-type tree, users, bulk update and SMS reception.
    public class MessagingUserTests
    {
        static Web Operator(string page, string user = "admin")
        {
            return MessagingSystemTests.Operator(page, user);
        }

        static string Alert(string page)
        {
            // Returns the text of the first alert('...') in the page, or an empty string when
            // there is none, since the group of a failed match has an empty Value; the text stops
            // at its first single quote.
            return Regex.Match(page, @"alert\('([^']*)'\)").Groups[1].Value;
        }

        static string[] Users(string page)
        {
            // Takes the first cell of each row whose third cell reads valid or invalid, in page
            // order; the row must start right after <tr> with only whitespace between, and the id
            // must be word characters.
            return Regex.Matches(page, @"<tr>\s*<td>(\w+)</td><td>[^<]*</td><td>(有效|无效)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        // Reception rows: system id and state.
        static string[] Reception(string page)
        {
            // Each matching row becomes "system:state", e.g. "HR:关闭", from the second and fifth
            // cells.
            return Regex.Matches(page, @"<td>\w+</td><td>(\w+)</td><td>[^<]*</td><td>[^<]*</td><td>(开通|关闭)</td>").Cast<Match>()
                .Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).ToArray();
        }

        // A user synchronised from a business system (no page adds one); RemoveUsers takes them away again.
        static void AddUser(string id, string area, int cityArea, string system = "HR")
        {
            // The user gets a fixed mobile, is valid, has type 01, and is tied to a single system
            // with ReceiveMessage 0, so a new user's reception always starts closed.
            Db.Scalar("messaging", "insert into SMS_UserInfo (UserID, UserName, UserMobile, IsValid, SystemID, SystemName, UserTypeID, AreaID, CityAreaID) " +
                "values (@p0, @p1, '13700000000', 1, @p2, @p3, '01', @p4, @p5)", id, "用户" + id, system, system, area, cityArea);
            Db.Scalar("messaging", "insert into SMS_UserSystemRelation (UserID, SystemID, ReceiveMessage) values (@p0, @p1, 0)", id, system);
        }

        static void RemoveUsers(string prefix)
        {
            // Relations go before the users they point at; the LIKE pattern takes every id
            // starting with the prefix, so a prefix must not begin any seeded user's id.
            Db.Scalar("messaging", "delete from SMS_UserSystemRelation where UserID like @p0", prefix + "%");
            Db.Scalar("messaging", "delete from SMS_UserInfo where UserID like @p0", prefix + "%");
        }

        [Fact]
        public void UserTypeTreeAddsRenamesAndDeletesTypes()
        {
            var frame = Operator("UserTypeFrame.aspx");
            Assert.Contains("name=\"leftframe\" src=\"TreeLeft.aspx\"", frame.Page);
            // The tree is written as script entries keyed "parent_id"; the seeded type 01 hangs
            // under the root -1.
            Assert.Contains("tree.nodes['-1_01']='text:员工(01);method:changeurl(\"01\");'", frame.Get("/messaging/TreeLeft.aspx"));

            // id=-1 opens the editor at the root, so the added type is top-level; its new id is
            // read from the TreeLeft.aspx link in the returned page, and a top-level id has two
            // digits.
            var web = Operator("UserTypeInfoEdit.aspx?id=-1");
            web.Submit("btn_add");
            string name = Web.Unique("类");
            string added = web.Submit("btn_Submit", "txt_UserTypeName", name, "dpl_System", "ERP");
            string top = Regex.Match(added, @"TreeLeft.aspx\?id=(\d+)").Groups[1].Value;
            Assert.Equal("添加成功!", Alert(added));
            Assert.Equal(2, top.Length);

            web.Get("/messaging/UserTypeInfoEdit.aspx?id=" + top);
            // btn_update shows the stored type in the form, with the system chosen at add
            // selected.
            Assert.Contains("<option selected=\"selected\" value=\"ERP\">", web.Submit("btn_update"));
            web.Submit("btn_cancel");
            web.Submit("btn_add");
            // A child's id is its parent's id plus two digits, e.g. top 05 gives 0501 for its
            // first child.
            string child = Regex.Match(web.Submit("btn_Submit", "txt_UserTypeName", name + "子"), @"TreeLeft.aspx\?id=(\d+)").Groups[1].Value;
            Assert.Equal(top + "01", child);
            web.Submit("btn_add");
            // The same name again under the same parent is refused, and so is an empty name.
            Assert.Equal("用户类型重复!!", Alert(web.Submit("btn_Submit", "txt_UserTypeName", name + "子")));
            web.Submit("btn_add");
            Assert.Equal("用户类型不能为空!!", Alert(web.Submit("btn_Submit", "txt_UserTypeName", "")));

            web.Get("/messaging/UserTypeInfoEdit.aspx?id=" + child);
            // The child's editor shows its own name with its id, and its parent's name.
            Assert.Contains(">" + name + "子(" + child + ")<", web.Page);
            Assert.Contains(">" + name + "<", web.Page);
            web.Submit("btn_update");
            Assert.Equal("修改成功!", Alert(web.Submit("btn_Submit", "txt_UserTypeName", name + "改")));
            // After the rename the tree key joins parent and child ids, and the tree focuses the
            // id given in the query.
            Assert.Contains("tree.nodes['" + top + "_" + child + "']='text:" + name + "改(" + child + ")", web.Get("/messaging/TreeLeft.aspx?id=" + child));
            Assert.Contains("tree.focus(\"" + child + "\")", web.Page);

            web.Get("/messaging/UserTypeInfoEdit.aspx?id=" + top);
            // A type with children can't be deleted; deleting the leaf sends the tree back to its
            // parent.
            Assert.Equal("该节下有节点不能删除!", Alert(web.Submit("btn_del")));
            web.Get("/messaging/UserTypeInfoEdit.aspx?id=" + child);
            string deleted = web.Submit("btn_del");
            Assert.Equal("删除成功!!", Alert(deleted));
            Assert.Contains("TreeLeft.aspx?id=" + top, deleted);
        }

        [Fact]
        public void UsersAreFilteredPagedAndSeenWithinTheOperatorsRights()
        {
            var web = Operator("UserInfoList.aspx");
            // Posting __EVENTTARGET without a button raises the drop-down's change, which fills
            // the sub-area list.
            web.Submit(null, "__EVENTTARGET", "ddl_area", "ddl_area", "02");
            Assert.Contains("value=\"0202\">江苏分区<", web.Page);
            var east = Users(web.Submit("btn_select"));
            Assert.Contains("wangming", east);
            Assert.DoesNotContain("lilei", east);
            web.Get("/messaging/UserInfoList.aspx");
            web.Submit(null, "__EVENTTARGET", "ddl_System", "ddl_System", "CRM");
            Assert.Equal(new[] { "liuyang", "zhanghua" }, Users(web.Submit("btn_select", "ddl_SystemType", "02")));
            // The system-type change is posted first so the type list holds 0201 before btn_select
            // sends it.
            web.Submit(null, "__EVENTTARGET", "ddl_SystemType", "ddl_SystemType", "02");
            Assert.Equal(new[] { "zhanghua" }, Users(web.Submit("btn_select", "ddl_type", "0201")));
            web.Get("/messaging/UserInfoList.aspx");
            var shanghai = Users(web.Submit("btn_select", "chk_", "on", "ddl_AreaType", "3", "txt_areatype", "4"));
            Assert.Contains("wangming", shanghai);
            Assert.DoesNotContain("zhanghua", shanghai);

            // Signed in as a non-admin user, the list holds only users within that user's rights,
            // so the administrator and users of other areas are absent.
            var rights = Users(Operator("UserInfoList.aspx", "wangming").Submit("btn_select"));
            Assert.Contains("zhanghua", rights);
            Assert.Empty(rights.Intersect(new[] { "admin", "lilei", "liuyang" }));

            // "u" plus the last six digits of the tick count, e.g. ticks ending 123456 give
            // u123456 and users u12345600 to u12345620.
            string prefix = "u" + DateTime.Now.Ticks % 1000000;
            for (int i = 0; i < 21; i++)
                AddUser(prefix + i.ToString("00"), "01", 1);
            web.Get("/messaging/UserInfoList.aspx");
            string first = web.Submit("btn_select", "txt_UserID", prefix);
            // 21 users at 20 to a page: the first page shows 20 rows and a total of 21, and page 2
            // only the one ending 20; this needs the user-id filter to match by prefix.
            Assert.Equal(20, Users(first).Length);
            Assert.Contains("共&nbsp;<font color=\"blue\">21</font>", first);
            Assert.Equal(new[] { prefix + "20" }, Users(web.PostBack("2")));
            RemoveUsers(prefix);
        }

        [Fact]
        public void UserIsViewedMadeInvalidAndItsReceptionSwitched()
        {
            string id = "v" + DateTime.Now.Ticks % 1000000;
            AddUser(id, "02", 4);
            var web = Operator("UserInfoList.aspx");
            web.Submit("btn_select", "txt_UserID", id);
            // The row's edit button has a name the grid makes up, such as
            // dg_UserList$ctl02$btn_Update, so it is read from the page.
            string button = Regex.Match(web.Page, "name=\"(dg_UserList\\$ctl\\d+\\$btn_Update)\"").Groups[1].Value;
            web.Submit(button);
            Assert.Equal("/messaging/UserInfoEdit.aspx", web.Url);
            Assert.Contains("value=\"" + id + "\"", web.Page);
            Assert.Equal(new[] { "HR:关闭" }, Reception(web.Page));
            // Opening reception on the one system tied to the user turns its state to open.
            Assert.Equal(new[] { "HR:开通" }, Reception(web.PostBack("开通")));
            // RadioButtonList1 set to 0 makes the user invalid, which the list then shows.
            Assert.Equal("修改成功!", Alert(web.Submit("btn_Submit", "RadioButtonList1", "0")));
            web.Get("/messaging/UserInfoList.aspx");
            Assert.Matches("<td>" + id + "</td><td>[^<]*</td><td>无效</td>", web.Submit("btn_select", "txt_UserID", id));
            RemoveUsers(id);
        }

        [Fact]
        public void BulkUpdateExportsUsersAndTakesTheEditedFileBack()
        {
            string id = "b" + DateTime.Now.Ticks % 1000000;
            AddUser(id, "02", 4, "ERP");
            var web = Operator("UpdateUsers.aspx");
            web.Strict = false;
            // Flatten adds the page's hidden fields to the button, so the post carries the form's
            // state like a browser postback.
            byte[] file = web.Download("/messaging/UpdateUsers.aspx", Flatten(web, "btn_Down", "下载用户", "dpl_System", "ERP"));
            web.Strict = true;
            using (var wb = new XLWorkbook(new MemoryStream(file)))
            {
                var ws = wb.Worksheet(1);
                // Row 1 is a header whose first cell is userid in any case; each user row holds
                // user id, reception flag and system, and a new user's flag is 0.
                Assert.Equal("userid", ws.Cell(1, 1).Value.ToString().ToLower());
                var row = ws.RowsUsed().Single(r => r.Cell(1).Value.ToString() == id);
                Assert.Equal("0", row.Cell(2).Value.ToString());
                row.Cell(2).Value = "1";
                // A row is appended for an id that no user has.
                int last = ws.LastRowUsed().RowNumber() + 1;
                ws.Cell(last, 1).Value = "nobody";
                ws.Cell(last, 2).Value = "1";
                ws.Cell(last, 3).Value = "ERP";
                var ms = new MemoryStream();
                wb.SaveAs(ms);
                file = ms.ToArray();
            }
            web.Get("/messaging/UpdateUsers.aspx");
            string result = web.PostFiles("/messaging/UpdateUsers.aspx", Flatten(web, "btn_add", "上传"), "up", "users.xls", file);
            // The result lists the unknown id and not the known one, and the known user's
            // reception is now open.
            Assert.Contains("<td>nobody</td><td>1</td><td>ERP</td>", result);
            Assert.DoesNotContain("<td>" + id + "</td>", result);
            Assert.Equal(new[] { "ERP:开通" }, Reception(Operator("UserInfoEdit.aspx?id=" + id).Page));

            web.Get("/messaging/UpdateUsers.aspx");
            // The same upload with a .txt name and one byte of content is refused with the
            // Excel-only alert.
            Assert.Equal("只能上传Excel文件!", Alert(web.PostFiles("/messaging/UpdateUsers.aspx", Flatten(web, "btn_add", "上传"), "up", "users.txt", new byte[] { 1 })));
            RemoveUsers(id);
        }

        internal static string[] Flatten(Web web, params string[] fields)
        {
            // Gives the page's hidden inputs as name, value pairs followed by the fields passed
            // in, e.g. __VIEWSTATE and its value, then "btn_Down" and its label; an input is only
            // matched when written with type, name, id and value in that order.
            var hidden = Regex.Matches(web.Page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\"").Cast<Match>()
                .SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Value });
            return hidden.Concat(fields).ToArray();
        }

        [Fact]
        public void OperatorAndUserSwitchTheirOwnReception()
        {
            string id = "r" + DateTime.Now.Ticks % 1000000;
            AddUser(id, "01", 1, "CRM");
            // The operator page opened as the new user lists only that user's system, and shows no
            // close link while reception is closed.
            var inside = Operator("InsideOpenMessage.aspx", id);
            Assert.Equal(new[] { "CRM:关闭" }, Reception(inside.Page));
            Assert.DoesNotContain(">关闭</a>", inside.Page);
            Assert.Equal(new[] { "CRM:开通" }, Reception(inside.PostBack("开通")));

            var user = new Web();
            // The user id is given once here; the close below is a postback that carries no id.
            user.Get("/messaging/UserOpenMessage.aspx?smsuserid=" + id);
            Assert.Equal("/messaging/UserOpenMessage.aspx", user.Url);
            Assert.Equal(new[] { "CRM:关闭" }, Reception(user.PostBack("关闭")));
            // the session ended: the page says so, and the switch is not made
            var ended = new Web();
            ended.Open(user);
            Assert.Equal("非法操作，请登陆后再操作！", Alert(ended.PostBack("开通")));
            // The refused switch leaves ReceiveMessage at 0, and the log holds two edit rows, one
            // for the operator's open and one for the user's close.
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("messaging", "select ReceiveMessage from SMS_UserSystemRelation where UserID=@p0", id)));
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("messaging", "select count(*) from SMS_Log where OperatorObj=@p0 and OperatorType='修改'", id)));
            // Without smsuserid the page refuses at once.
            Assert.Equal("非法操作，请登陆后再操作！", Alert(new Web().Get("/messaging/UserOpenMessage.aspx")));
            RemoveUsers(id);
        }
    }
}
