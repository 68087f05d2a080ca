/*
 * Exercises the WebForms course pages by signing in through the login form, then submitting page
 * forms, clicking grid links by their text and paging grids until a wanted row shows. The static
 * helpers build the data a test needs in dependency order: a class before a student placed in it,
 * and a teacher and a course before an assignment that joins them for a term. Helpers assert on
 * the message or the redirect URL, so a failed setup stops the test where it happens. The add
 * helpers take their ids from Web.Unique with a letter prefix per kind of record.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    // The course-management WebForms pages (namespace sms) under /course/.
    public class CourseTests
    {
        /// <summary>
        /// Loads the sign-in page before submitting it, the order each helper here keeps: Get a
        /// page, then Submit its form; tests read where the login led from Url.
        /// </summary>
        static Web SignIn(string user, string password)
        {
            var web = new Web();
            web.Get("/course/Default.aspx");
            web.Submit("Button_enter", "Textbox_userid", user, "Textbox_userpwd", password);
            return web;
        }

        static Web Admin()
        {
            return SignIn("admin", "Admin@123");
        }

        // Pages a grid forward to the row that holds the text.
        static void PageTo(Web web, string row)
        {
            // Posts back the grid's &gt; pager link until the row text appears, so the caller must
            // know the row exists.
            while (!web.Page.Contains("<td>" + row + "</td>"))
                web.PostBack("&gt;");
        }

        // Edits a grid row: its Edit link, then the text boxes in column order (null keeps one), then Update.
        static string EditRow(Web web, string row, params string[] values)
        {
            PageTo(web, row);
            // The row's 编辑 link switches it into edit mode, and only then does EditBoxes list its
            // text boxes in column order.
            web.PostBack("编辑", row);
            var boxes = web.EditBoxes();
            var fields = new List<string>();
            // Example: EditRow(web, course, null, "sixty") skips boxes[0] and sends only boxes[1]
            // = "sixty", leaving the first column unchanged.
            for (int i = 0; i < values.Length; i++)
                if (values[i] != null) { fields.Add(boxes[i]); fields.Add(values[i]); }
            // 更新 is posted with no row, sending just the chosen boxes, and the page it returns
            // lets callers check the edit message.
            return web.PostBack("更新", null, fields.ToArray());
        }

        static string AddClass(Web web)
        {
            string id = Web.Unique("C");
            web.Get("/course/manageclass.aspx");
            // Each class added here is 软件一班 in 软件工程; only the id tells them apart.
            Assert.Contains("添加成功!", web.Submit("Button_add", "Textbox_classid", id, "Textbox_classname", "软件一班", "Textbox_department", "软件工程"));
            return id;
        }

        /// <summary>
        /// The tests then sign in with this id as both user and password, so a new student's first
        /// password is its id.
        /// </summary>
        static string AddStudent(Web web, string classId, string name = "李雷")
        {
            string id = Web.Unique("S");
            web.Get("/course/adstut.aspx");
            web.Submit("Button_ok", "Textbox_id", id, "Textbox_name", name, "Dropdownlist_sex", "男", "Textbox_nation", "汉",
                "Textbox_birthday", "2005-01-01", "Textbox_time", "2023-09-01", "Dropdownlist_class", classId, "Textbox_home", "北京");
            // Success is judged by the redirect to the student list rather than by a message.
            Assert.Equal("/course/managestudent.aspx", web.Url);
            return id;
        }

        static string AddTeacher(Web web)
        {
            string id = Web.Unique("T");
            web.Get("/course/adtch.aspx");
            web.Submit("Buttton_add", "Textbox_id", id, "Textbox_name", "王老师");
            Assert.Equal("/course/manageteacher.aspx", web.Url);
            return id;
        }

        static string AddCourse(Web web, string name)
        {
            string id = Web.Unique("M");
            web.Get("/course/adcose.aspx");
            // Period 48 and credit 3 are what the course search later expects, before an edit
            // changes them to 64 and 4.
            web.Submit("Button_ok", "Textbox_id", id, "Textbox_name", name, "Textbox_period", "48", "Textbox_credit", "3");
            Assert.Equal("/course/managecourse.aspx", web.Url);
            return id;
        }

        static void Assign(Web web, string teacher, string course, string term)
        {
            web.Get("/course/asgncose.aspx");
            // The assignment id is the clock ticks modulo one billion, e.g. ticks 123456789012
            // give 456789012, a value with at most nine digits.
            Assert.Contains("添加成功", web.Submit("Button_ok", "Textbox_id", (System.DateTime.Now.Ticks % 1000000000).ToString(),
                "Textbox_year", term, "Dropdownlist_teacher", teacher, "Dropdownlist_course", course));
        }

        [Fact]
        public void LoginSendsEachUserWhereTheirPowerSays()
        {
            // The administrator lands on manage.aspx, a new student signing in with its id lands
            // on studentdetail.aspx with the id in a span, and a wrong password stays on the form
            // with the failure text.
            var admin = Admin();
            Assert.Equal("/course/manage.aspx", admin.Url);
            string student = AddStudent(admin, AddClass(admin));
            var web = SignIn(student, student);
            Assert.Equal("/course/studentdetail.aspx", web.Url);
            Assert.Contains(">" + student + "</span>", web.Page);
            Assert.Contains("登陆失败！", SignIn("admin", "wrong").Page);
        }

        [Fact]
        public void ClassIsAddedSearchedEditedAndDeleted()
        {
            var web = Admin();
            string id = AddClass(web);
            web.Get("/course/manageclass.aspx");
            // Re-adding the same class id must give 班号已存在 and not the general 添加失败! message.
            string again = web.Submit("Button_add", "Textbox_classid", id, "Textbox_classname", "x", "Textbox_department", "x");
            Assert.Contains("班号已存在", again);
            Assert.DoesNotContain("添加失败!", again);
            // the searched row is the one edited
            Assert.Contains("<td>" + id + "</td><td>软件一班</td>", web.Submit("Button_search", "Textbox_id", id));
            // Only the first box, the class name, is changed; the department keeps 软件工程, as the
            // next line checks.
            Assert.Contains("编辑成功", EditRow(web, id, "软件二班"));
            Assert.Contains("<td>" + id + "</td><td>软件二班</td><td>软件工程</td>", web.Page);
            Assert.Contains("删除成功", web.PostBack("删除", id));
            Assert.DoesNotContain("<td>" + id + "</td>", web.Page);
        }

        [Fact]
        public void StudentsAreAddedListedPagedEditedAndDeleted()
        {
            var web = Admin();
            string cls = AddClass(web);
            var ids = new List<string>();
            // Eleven students in one class give the grid rows for a second page, which the paging
            // check compares with the first.
            for (int i = 0; i < 11; i++)
                ids.Add(AddStudent(web, cls));
            web.Get("/course/adstut.aspx");
            // Adding a student with an id already used must fail.
            Assert.Contains("添加学生失败", web.Submit("Button_ok", "Textbox_id", ids[0], "Textbox_name", "重复", "Dropdownlist_class", cls));

            web.Get("/course/managestudent.aspx");
            string first = web.Page;
            string second = web.PostBack("&gt;");
            // The first S-number cell of each page must differ, showing the pager moved.
            Assert.NotEqual(Regex.Matches(first, "<td>(S\\d+)</td>")[0].Value, Regex.Matches(second, "<td>(S\\d+)</td>")[0].Value);

            // The search box's name holds a full-width underscore, and the field must be sent
            // under that exact name.
            Assert.Contains("<td>" + ids[3] + "</td><td>李雷</td>", web.Submit("Button_search", "TextBox＿studentid", ids[3]));
            // Name and sex are a student row's first two edit boxes.
            EditRow(web, ids[3], "韩梅梅", "女");
            Assert.Contains("<td>" + ids[3] + "</td><td>韩梅梅</td><td>女</td>", web.Submit("Button_search", "TextBox＿studentid", ids[3]));
            web.PostBack("删除", ids[3]);
            Assert.DoesNotContain("<td>" + ids[3] + "</td>", web.Submit("Button_search", "TextBox＿studentid", ids[3]));
            // Deleting the student also removes its sign-in: the id as password no longer logs in.
            Assert.Contains("登陆失败！", SignIn(ids[3], ids[3]).Page);
        }

        [Fact]
        public void TeachersAreAddedSearchedEditedAndDeleted()
        {
            var web = Admin();
            string id = AddTeacher(web);
            web.Get("/course/adtch.aspx");
            Assert.Contains("工号已存在", web.Submit("Buttton_add", "Textbox_id", id, "Textbox_name", "x"));
            web.Get("/course/manageteacher.aspx");
            // AddTeacher gives no department, yet the new row shows 计算机学院 in the third cell.
            Assert.Contains("<td>" + id + "</td><td>王老师</td><td>计算机学院</td>", web.Submit("Btn_search", "Tbx_id", id));
            EditRow(web, id, "张老师", "数学学院");
            Assert.Contains("<td>" + id + "</td><td>张老师</td><td>数学学院</td>", web.Submit("Btn_search", "Tbx_id", id));
            web.PostBack("删除", id);
            Assert.DoesNotContain("<td>" + id + "</td>", web.Submit("Btn_search", "Tbx_id", id));
        }

        [Fact]
        public void CoursesAreAddedEditedAssignedAndCorrected()
        {
            var web = Admin();
            string teacher = AddTeacher(web), other = AddTeacher(web);
            string course = AddCourse(web, "数据库");
            web.Get("/course/adcose.aspx");
            string again = web.Submit("Button_ok", "Textbox_id", course, "Textbox_name", "x", "Textbox_period", "1", "Textbox_credit", "1");
            Assert.Contains("课号已存在", again);
            Assert.DoesNotContain("添加失败", again);
            web.Get("/course/managecourse.aspx");
            Assert.Contains("<td>数据库</td><td>48</td><td>3</td><td>必修</td><td>" + course + "</td>", web.Submit("Button_search", "Textbox_id", course));
            // A period that is no number makes the update fail; 取消 then leaves edit mode so the
            // next EditRow finds the row's Edit link again.
            Assert.Contains("编辑失败", EditRow(web, course, null, "sixty"));
            web.PostBack("取消");
            // Four boxes in column order: name, period, credit and the 必修/选修 type.
            EditRow(web, course, "数据库原理", "64", "4", "选修");
            Assert.Contains("<td>数据库原理</td><td>64</td><td>4</td><td>选修</td><td>" + course + "</td>", web.Submit("Button_search", "Textbox_id", course));

            Assign(web, teacher, course, "2025");
            // courseteacher.aspx takes the course id as Crid and shows the course with its
            // assigned teacher.
            Assert.Contains("<td>数据库原理</td><td>王老师</td>", web.Get("/course/courseteacher.aspx?Crid=" + course));
            web.Get("/course/correctcourse.aspx?Crid=" + course);
            // The assignment moves to the other teacher and term 2026, and reloading the page
            // shows 2026 in the year box.
            Assert.Contains("修改成功", web.Submit("Button_ok", "Dropdownlist_teacher", other, "Textbox_year", "2026"));
            web.Get("/course/correctcourse.aspx?Crid=" + course);
            Assert.Contains("value=\"2026\"", web.Page);
            // Deleting the assignment leaves the course with no teacher, which the page then
            // reports.
            Assert.Contains("删除成功", web.Submit("Button_delete"));
            Assert.Contains("此课程未分配教师", web.Get("/course/correctcourse.aspx?Crid=" + course));
        }

        [Fact]
        public void StudentChoosesACourseGetsAGradeAndSeesIt()
        {
            var admin = Admin();
            string teacher = AddTeacher(admin);
            string course = AddCourse(admin, Web.Unique("课"));
            Assign(admin, teacher, course, "2025");
            string student = AddStudent(admin, AddClass(admin));

            var web = SignIn(student, student);
            // The student's menu items are reached by posting back their link text.
            web.PostBack("选课");
            // Courses offered in term 2025 are listed with their teacher before one is chosen.
            Assert.Contains("<td>" + course + "</td><td>王老师</td>", web.Submit("Button_show", "Textbox_term", "2025"));
            Assert.Contains("选课成功!", web.Submit("Button_ok", "Textbox_courseid", course, "Textbox_year", "2025"));
            // Choosing the same course again must report it as already chosen rather than fail.
            string again = web.Submit("Button_ok", "Textbox_courseid", course, "Textbox_year", "2025");
            Assert.DoesNotContain("选课失败!", again);
            Assert.Contains("已选此课", again);
            Assert.Contains("<td>" + course + "</td>", web.PostBack("我的课程"));

            admin.Get("/course/coursestudent.aspx");
            // The administrator's roster for this course, teacher and term lists the student and a
            // total of 1.
            Assert.Contains("<td>" + student + "</td>", admin.Submit("Button_student", "Dropdownlist_course", course, "Dropdownlist_teacher", teacher, "Textbox_year", "2025"));
            Assert.Contains("选课总人数为：1", admin.Page);
            admin.Get("/course/adgrd.aspx");
            // The change of the student id box is sent as a postback naming it in __EVENTTARGET
            // with no button, after which the course list must offer the chosen course.
            Assert.Contains("value=\"" + course + "\"", admin.Submit(null, "Textbox_studentid", student, "__EVENTTARGET", "Textbox_studentid"));
            admin.Submit("Button_ok", "Dropdownlist_course", course, "Textbox_term", "2025", "Textbox_grade", "88");
            // A saved grade redirects to the grade list, searched here by 学号 and the student id.
            Assert.Equal("/course/managegrade.aspx", admin.Url);
            Assert.Contains("<td>" + student + "</td>", admin.Submit("Btn_search", "Dropdownlist_way", "学号", "Textbox_name", student));
            // As with the course period, a grade that is no number fails and is cancelled before
            // the valid edit.
            Assert.Contains("编辑失败", EditRow(admin, student, "ninety"));
            admin.PostBack("取消");
            Assert.Contains("编辑成功", EditRow(admin, student, "91"));
            Assert.Contains("<td>91</td>", admin.Page);

            // The student's grade page shows course, term and grade in adjacent cells; the cell
            // before the course may hold anything.
            Assert.Matches("<td>[^<]*</td><td>" + course + "</td><td>2025</td><td>91</td>", web.PostBack("我的成绩"));
            Assert.Contains("<td>91</td>", web.Submit("Btn_ok", "Tbx_term", "2025"));
            // Filtering by another term leaves the grade out.
            Assert.DoesNotContain("<td>91</td>", web.Submit("Btn_ok", "Tbx_term", "2020"));
        }

        [Fact]
        public void StudentChangesPasswordAndExits()
        {
            var admin = Admin();
            string student = AddStudent(admin, AddClass(admin));
            var web = SignIn(student, student);
            // After one failed change each, by wrong old password and by mismatched new ones, the
            // third try changes the password.
            web.PostBack("修改密码");
            // a wrong old password, or a new one typed twice differently, changes nothing
            Assert.Contains("修改失败！", web.Submit("Button_ok", "Textbox_oldpwd", "wrong", "Textbox_newpwd", "new0", "Textbox_newpwd2", "new0"));
            Assert.Contains("两次输入的密码不同", web.Submit("Button_ok", "Textbox_oldpwd", student, "Textbox_newpwd", "new0", "Textbox_newpwd2", "new9"));
            Assert.Contains("修改成功！", web.Submit("Button_ok", "Textbox_oldpwd", student, "Textbox_newpwd", "new1", "Textbox_newpwd2", "new1"));
            web.Submit("Button_back");
            // Button_back leads to first.aspx, and the new password then signs in.
            Assert.Equal("/course/first.aspx", web.Url);
            Assert.Equal("/course/studentdetail.aspx", SignIn(student, "new1").Url);
            // the student's pages ask for a sign-in without one
            var none = new Web();
            none.Get("/course/studentdetail.aspx");
            Assert.Equal("/course/Default.aspx", none.Url);
        }

        [Fact]
        public void AdministratorsAreListedAddedEditedAndDeleted()
        {
            var web = Admin();
            string name = Web.Unique("boss");
            web.Get("/course/userlist.aspx");
            // The new administrator's row shows its password in the column after its name.
            web.Submit("Button_add", "TextBox_name", name, "TextBox_password", "pw1");
            PageTo(web, name);
            Assert.Contains("<td>" + name + "</td><td>pw1</td>", web.Page);
            // The password is the only edit box; once changed, it signs in to manage.aspx until
            // the row is deleted.
            EditRow(web, name, "pw2");
            Assert.Equal("/course/manage.aspx", SignIn(name, "pw2").Url);
            web.PostBack("删除", name);
            Assert.Contains("登陆失败！", SignIn(name, "pw2").Page);
        }
    }
}
