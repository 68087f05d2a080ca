/*
 * Drives the messaging web application as an operator and checks the pages it returns, the alert
 * texts of its forms and the SMS_Log rows that adds and edits leave behind. Each test opens its
 * own client through Operator, which MessagingUserTests also uses for every page it opens. Add
 * steps expect the success alert and a log count of exactly two, so they work on ids from
 * Web.Unique that must not be stored yet.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    // The SMS messaging application (/messaging/): its error page, business systems, rate settings.
    public class MessagingSystemTests
    {
        /// <summary>
        /// Appends smsuserid with '&amp;' when the page already has a query and '?' otherwise; e.g.
        /// "TestSend.aspx" with the default user gives "/messaging/TestSend.aspx?smsuserid=admin".
        /// The client comes back with that page already loaded, so callers read web.Page straight
        /// away.
        /// </summary>
        internal static Web Operator(string page, string user = "admin")
        {
            var web = new Web();
            web.Get("/messaging/" + page + (page.Contains("?") ? "&" : "?") + "smsuserid=" + user);
            return web;
        }

        static int LogCount(string obj)
        {
            // Counts the SMS_Log rows whose OperatorObj is the given id; the tests compare this
            // with the adds and edits they made on that id, so the count only matches for an id no
            // earlier run has used.
            return Convert.ToInt32(Db.Scalar("messaging", "select count(*) from SMS_Log where OperatorObj=@p0", obj));
        }

        [Fact]
        public void EveryPageLinkedFromTheStartPageHasTheOperator()
        {
            var web = Operator("Default.aspx");
            // Only links written as href="Name.aspx", with no path or query, are taken; the count
            // of 18 fixes the menu, so adding or removing a start-page link changes this number.
            var links = Regex.Matches(web.Page, "href=\"(\\w+\\.aspx)\"");
            Assert.Equal(18, links.Count);
            foreach (Match link in links)
            {
                string page = web.Get("/messaging/" + link.Groups[1].Value);
                // The Url shows the page was served in place rather than redirected, and the
                // missing refusal text shows that the operator given once on the start page still
                // holds for every page reached from it.
                Assert.Equal("/messaging/" + link.Groups[1].Value, web.Url);
                Assert.DoesNotContain("您不是管理员", page);
            }
        }

        [Fact]
        public void UnhandledErrorLandsOnTheErrorPageWithItsMessage()
        {
            var web = Operator("SystemUnitTimeMessageCountEdit.aspx");
            web.Submit("btn_add");
            // Count "many" is no number, so parsing it throws, and the unhandled error must reach
            // error.aspx together with the framework's format message.
            string page = web.Submit("btn_submit", "txt_ID", Web.Unique("R"), "txt_Name", "x", "txt_Second", "60", "txt_Count", "many");
            Assert.Equal("/messaging/error.aspx", web.Url);
            Assert.Contains("Input string was not in a correct format", page);
        }

        [Fact]
        public void SystemsAreAddedAndEdited()
        {
            var web = Operator("SystemInfoList.aspx");
            // HR is a system the database holds before the test runs.
            Assert.Contains("<td>HR</td><td>人力资源系统</td>", web.Page);
            string first = Web.Unique("S"), second = Web.Unique("T");
            foreach (var id in new[] { first, second })
            {
                web.Submit("btn_add");
                Assert.Equal("/messaging/SystemInfoEdit.aspx", web.Url);
                Assert.Contains("alert('提交成功!')", web.Submit("btn_submit", "txt_SystemID", id, "txt_SystemName", "系统" + id, "dpl_IsOpen", "0", "dpl_UnitTime", "01"));
                web.Get("/messaging/SystemInfoList.aspx");
            }
            // The second system was added closed with unit time 01; the two &nbsp; cells are
            // fields the add form left empty.
            Assert.Contains("<td>" + second + "</td><td>系统" + second + "</td><td>&nbsp;</td><td>&nbsp;</td><td>关闭</td><td>01</td>", web.Page);

            // PostBack with the row's edit-link text and the id opens that row's editor; the
            // submit below sends only the fields it changes, and the id stays as loaded.
            web.PostBack("修改", first);
            Assert.Equal("/messaging/SystemInfoEdit.aspx", web.Url);
            Assert.Contains("value=\"系统" + first + "\"", web.Page);
            web.Submit("btn_submit", "txt_SystemName", "改名" + first, "dpl_IsOpen", "1", "txt_ContactName", "张三");
            Assert.Contains("<td>" + first + "</td><td>改名" + first + "</td><td>&nbsp;</td><td>&nbsp;</td><td>开启</td><td>01</td><td>张三</td>",
                web.Get("/messaging/SystemInfoList.aspx"));
            // One log row for the add and one for the edit.
            Assert.Equal(2, LogCount(first));

            web.Submit("btn_add");
            Assert.Contains("alert('请输入系统编号和名称!')", web.Submit("btn_submit", "txt_SystemID", Web.Unique("N"), "txt_SystemName", ""));
            web.Submit("btn_add");
            // Reusing the first id is refused as a duplicate.
            Assert.Contains("alert('该编号已经存在!')", web.Submit("btn_submit", "txt_SystemID", first, "txt_SystemName", "again"));
        }

        [Fact]
        public void RateSetsAreAddedAndChanged()
        {
            var web = Operator("SystemUnitTimeMessageCountEdit.aspx");
            string id = Web.Unique("R");
            web.Submit("btn_add");
            // Unlike the systems form, an empty name is accepted here and lists as &nbsp;, and the
            // last two columns start at 0 because MaxTime and SpaceMinute are not sent.
            Assert.Contains("alert('提交成功!')", web.Submit("btn_submit", "txt_ID", id, "txt_Name", "", "txt_Second", "60", "txt_Count", "20"));
            Assert.Contains("<td>" + id + "</td><td>&nbsp;</td><td>60</td><td>20</td><td>0</td><td>0</td>", web.Page);
            web.Submit("btn_add");
            Assert.Contains("alert('该编号已经存在!')", web.Submit("btn_submit", "txt_ID", id, "txt_Name", "", "txt_Second", "30", "txt_Count", "10"));
            web.PostBack("修改", id);
            // The editor is filled from the stored row, so the count of 20 shows; Second is not
            // sent below and keeps its 60.
            Assert.Contains("value=\"20\"", web.Page);
            web.Submit("btn_submit", "txt_Name", "夜间", "txt_Count", "5", "txt_MaxTime", "2", "txt_SpaceMinute", "15");
            Assert.Contains("<td>" + id + "</td><td>夜间</td><td>60</td><td>5</td><td>2</td><td>15</td>", web.Page);
            Assert.Equal(2, LogCount(id));
        }

        [Fact]
        public void ReadDataConfigShows()
        {
            Assert.Contains("id=\"btn_Save\"", Operator("ReadDataConfig.aspx").Page);
        }
    
        [Fact]
        public void TestSendSendsTheTypedXmlToEachServiceAndShowsAFaultsMessage()
        {
            var web = Operator("TestSend.aspx");
            string request = "<SMS><SystemID>HR</SystemID><Mobile>13900000001,13900000002</Mobile><Content>会议改期</Content></SMS>";
            foreach (var button in new[] { "Button1", "Button2" })
            {
                // Both buttons take the same request from TextBox1 and must leave the client on
                // TestSend.aspx; Button5 instead reads the XML in TextBox2.
                web.Submit(button, "TextBox1", request, "TextBox2", "");
                Assert.Equal("/messaging/TestSend.aspx", web.Url);
            }
            web.Submit("Button5", "TextBox1", "", "TextBox2", "<SMS><Mobile>13900000001</Mobile><Content>收到</Content></SMS>");
            Assert.Equal("/messaging/TestSend.aspx", web.Url);

            // The request is cut off after <Mobile>, so it is not well-formed XML, and the
            // parser's message naming both unclosed elements must reach error.aspx.
            web.Submit("Button1", "TextBox1", "<SMS><Mobile>13900000001", "TextBox2", "");
            Assert.Equal("/messaging/error.aspx", web.Url);
            Assert.Contains("The following elements are not closed: Mobile, SMS.", web.Page);
        }

        [Fact]
        public void ProductListFormShows()
        {
            var page = Operator("WebForm1.aspx").Page;
            Assert.Contains("id=\"txt_ProductListName\"", page);
            Assert.Contains("name=\"txt_Q4\"", page);
        }
    }
}
