/*
 * Drives the school-management web pages through the Web client and checks them by their <h2>
 * headings, by the JSON of the lookup actions and by rows of the student database read with
 * Db.Scalar. Web.Admin gives an administrator client; SignIn adds a login for a name and returns a
 * client signed in as it, so teacher and student pages run for that person. Tests add their own
 * students under names from Web.Unique, and the marks they post are read back with getResult.
 */
using System.Text;
using Xunit;

namespace SMS.Tests
{
    // The administrator, teacher and student pages (EF6 through Ninject).
    public class StudentManagementTests
    {
        static string AddStudent(Web web, string sem = "3")
        {
            string name = Web.Unique("Stu");
            // Adds with an address, a semester and empty user and password; success brings the
            // administrator page back. The semester shows again in class results and attendance
            // rows, e.g. the 3 in "<td>3</td>".
            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/AddStd", "name", name, "add", "Pune", "sem", sem, "user", "", "passwd", ""));
            return name;
        }

        // A school-management login whose user name is the person's name, as the pages take it.
        static Web SignIn(string name)
        {
            // The login has a fixed password and is added through a fresh administrator client;
            // the returned client keeps the login's session for its later requests.
            Web.Admin().Post("/User/AddUser", "selectedfieldid", "GROUP1", "new_username", name, "new_password", "Pass@1234",
                "email", "s@s.in", "flag", "true");
            var web = new Web();
            web.Post("/Login/UserLogin", "username", name, "password", "Pass@1234");
            return web;
        }

        [Fact]
        public void AdministratorManagesTeacherAndStudentAccounts()
        {
            var web = Web.Admin();
            // Pairs of action and the heading it must show, read two at a time; index and Index
            // both lead to the administrator page.
            string[] pages = { "index", "Administrator", "Index", "Administrator", "AddTeacher", "Add a Teacher", "AddStudent", "Add a Student",
                "UpStd", "Edit a Student", "UpTech", "Edit a Teacher", "DelAcc", "Delete an Account", "config", "Configure an Account", "Amg", "Accounts" };
            for (int i = 0; i < pages.Length; i += 2)
                Assert.Contains("<h2>" + pages[i + 1] + "</h2>", web.Get("/Administrator/" + pages[i]));
            string teacher = Web.Unique("Tea");
            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/AddTech", "name", teacher, "add", "Pune", "course", "English", "user", "t", "passwd", "t"));
            // The stored credentials are read joined as user/password with the || operator.
            Assert.Equal("t/t", Db.Scalar("student", "select UserName || '/' || Password from Teachers where Name=@p0", teacher));
            // The rename comes first, so accMg must find the teacher under the new name.
            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/UpTeacher", "name", teacher, "newName", teacher + "x", "add", "Nashik"));
            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/accMg", "name", teacher + "x", "user", "tx", "passwd", "secret"));
            Assert.Equal("tx/secret", Db.Scalar("student", "select UserName || '/' || Password from Teachers where Name=@p0", teacher + "x"));

            string student = AddStudent(web);
            web.Post("/Administrator/changeMarks", "Cname", "English", "Rname", student, "marks", "91");
            Assert.Contains("<td>" + student + "</td>", web.Post("/Administrator/classResult", "Cname", "English", "Tname", teacher + "x"));

            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/UpStudent", "name", student, "newName", student + "y", "add", "Goa", "sem", "4"));
            // getName returns the student as JSON, where the new address and the numeric sem show
            // the update took.
            Assert.Contains("\"Address\":\"Goa\",\"Sem\":4", web.Get("/Teacher/getName?Sname=" + student + "y"));

            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/delAccount", "name", student + "y", "options", "Student"));
            web.Strict = false;
            web.Get("/Teacher/getName?Sname=" + student + "y");
            // Strict is off before this request so the failed lookup after the deletion comes back
            // as status 500.
            Assert.Equal(500, web.Status);
        }

        [Fact]
        public void MarksByHandAndFromFileGetTheirGradePoints()
        {
            var web = Web.Admin();
            string a = AddStudent(web), b = AddStudent(web), c = AddStudent(web);
            Assert.Contains("<h2>Administrator</h2>", web.Post("/Administrator/changeMarks", "Cname", "Mathematics", "Rname", a, "marks", "87"));
            // 87 gets grade point 4.
            Assert.Contains("\"Marks\":87,\"gpa\":4", web.Get("/Administrator/getResult?Cname=Mathematics&Sname=" + a));
            // a mark between two whole numbers takes the band below; a second mark leaves the first shown
            web.Post("/Administrator/changeMarks", "Cname", "English", "Rname", a, "marks", "64.5");
            web.Post("/Administrator/changeMarks", "Cname", "English", "Rname", a, "marks", "90");
            // Worked: 64.5 lies below 65, whose point is 2.7, so it takes 2.3 as 61 does.
            Assert.Contains("\"Marks\":64.5,\"gpa\":2.3", web.Get("/Administrator/getResult?Cname=English&Sname=" + a));

            // a row whose name is no student's is passed over
            byte[] csv = Encoding.UTF8.GetBytes("name,marks\nNobody" + b + ",50\n" + b + ",72.5\n" + c + ",84.5\n");
            Assert.Contains("<h2>Teacher</h2>", web.PostFiles("/Teacher/saveMarks", new[] { "Cname", "Physics" }, "file", "../" + b + ".csv", csv));
            // 72.5 lies below 79 and gets 3 as 70 does; 84.5 gets 3.7 as 80 does.
            Assert.Contains("\"Marks\":72.5,\"gpa\":3", web.Get("/Teacher/getResult?Cname=Physics&Sname=" + b));
            Assert.Contains("\"Marks\":84.5,\"gpa\":3.7", web.Get("/Teacher/getResult?Cname=Physics&Sname=" + c));
            // the file is kept in Files, under its own name, where the recorded path points
            Assert.EndsWith("/web/Files/" + b + ".csv", (string)Db.Scalar("student", "select path from Assignments where Name=@p0", b + ".csv"));

            web.PostFiles("/Administrator/saveMarks", new[] { "Cname", "Mathematics" }, "file", "../" + c + ".csv",
                Encoding.UTF8.GetBytes("name,marks\nNobody" + c + ",50\n" + c + ",57.5\n"));
            // 57.5 lies just below 58, which gives 2, and gets 1.7.
            Assert.Contains("\"Marks\":57.5,\"gpa\":1.7", web.Get("/Administrator/getResult?Cname=Mathematics&Sname=" + c));
            Assert.EndsWith("/web/Files/" + c + ".csv", (string)Db.Scalar("student", "select path from Assignments where Name=@p0", c + ".csv"));
            Assert.Contains("<h2>Teacher</h2>", web.Post("/Teacher/changeMarks", "Cname", "Mathematics", "Rname", b, "marks", "49"));
            // 49 lies below 50, the lowest band with a point, and gets 0.
            Assert.Contains("\"Marks\":49,\"gpa\":0", web.Get("/Teacher/getResult?Cname=Mathematics&Sname=" + b));
        }

        [Fact]
        public void GradeBandsOfTheRepository()
        {
            var web = Web.Admin();
            // Mark and expected point in pairs, each on a new student so that no earlier mark is
            // shown; the edges are 100 giving 4 and 101 giving 0.
            var bands = new[] { "100", "4", "84.5", "3.7", "80", "3.7", "79", "3.3", "70", "3", "65", "2.7", "61", "2.3", "58", "2", "50", "1", "101", "0" };
            for (int i = 0; i < bands.Length; i += 2)
            {
                string s = AddStudent(web);
                web.Post("/Teacher/changeMarks", "Cname", "English", "Rname", s, "marks", bands[i]);
                // The trailing comma keeps an expected 3 from matching 3.3 or 3.7.
                Assert.Contains("\"gpa\":" + bands[i + 1] + ",", web.Get("/Teacher/getResult?Cname=English&Sname=" + s));
            }
        }

        [Fact]
        public void TeacherClassResultTakesTheSignedInTeacher()
        {
            string teacher = Web.Unique("Tcr");
            var admin = Web.Admin();
            admin.Post("/Administrator/AddTech", "name", teacher, "add", "Pune", "course", "Computer Science", "user", "", "passwd", "");
            string s = AddStudent(admin);
            admin.Post("/Teacher/changeMarks", "Cname", "Computer Science", "Rname", s, "marks", "66");
            var web = SignIn(teacher);
            // classResult sends only the course; the teacher comes from the login, and the row
            // shows name, semester 3, mark 66 and point 2.7.
            Assert.Contains("<td>" + s + "</td><td>3</td><td>66</td><td>2.7</td>", web.Post("/Teacher/classResult", "Cname", "Computer Science"));
        }

        [Fact]
        public void AssignmentsAreUploadedAndListed()
        {
            var web = Web.Admin();
            string file = Web.Unique("hw") + ".pdf";
            Assert.Contains("<h2>Teacher</h2>", web.PostFiles("/Teacher/SaveFile", new[] { "Cname", "Physics" }, "file", "../" + file, new byte[] { 1 }));
            Assert.EndsWith("/web/Files/" + file, (string)Db.Scalar("student", "select path from Assignments where Name=@p0", file));
            // The same list is shown from the teacher and student pages, for course Physics.
            Assert.Contains("<td>" + file + "</td><td>Physics</td>", web.Post("/Teacher/ViewAssg", "Cname", "Physics"));
            Assert.Contains("<td>" + file + "</td><td>Physics</td>", web.Post("/Student/ViewAssg", "Cname", "Physics"));
            Assert.Contains("name=\"Cname\"", web.Get("/Teacher/getCourse"));
            Assert.Contains("name=\"Cname\"", web.Get("/Student/Assignment"));
        }

        [Fact]
        public void AttendanceIsMarkedAndReadBackByTheStudent()
        {
            string student = AddStudent(Web.Admin());
            var admin = Web.Admin();
            Assert.Contains("<h2>Mark Attendance</h2>", admin.Post("/Teacher/MarkAttendance", "Sname", student, "options", "Present", "Dname", "2026-12-01"));
            admin.Post("/Teacher/MarkAttendance", "Sname", student, "options", "Absent", "Dname", "2026-12-02");
            // getAtt lists the second mark with the student's semester 3.
            Assert.Contains("<td>2026-12-02</td><td>3</td><td>Absent</td>", admin.Post("/Teacher/getAtt", "Sname", student));
            string mine = SignIn(student).Get("/Student/Attendance");
            // without a signed-in person the page asks for a sign-in
            var none = new Web();
            // A client that is not signed in is sent to the login page.
            none.Get("/Student/Attendance");
            Assert.Equal("/Login/UserLogin", none.Url);
            Assert.Contains("<td>2026-12-01</td><td>3</td><td>Present</td>", mine);
            Assert.Contains("<td>2026-12-02</td><td>3</td><td>Absent</td>", mine);
        }

        [Fact]
        public void StudentIsFoundAndItsTranscriptShown()
        {
            var web = Web.Admin();
            string student = AddStudent(web, "2");
            web.Post("/Teacher/changeMarks", "Cname", "English", "Rname", student, "marks", "77");
            Assert.Contains("\"Name\":\"" + student + "\"", web.Get("/Teacher/getName?Sname=" + student));
            Assert.Contains("<p>" + student + "</p>", web.Get("/Teacher/DisplayData?val=" + student));
            // The semester-2 transcript shows English with 77 graded 3.3.
            Assert.Contains("<td>English</td><td>2</td><td>77</td><td>3.3</td>", web.Post("/Teacher/partTrans", "Sname", student, "sem", "2"));
            var mine = SignIn(student);
            Assert.Contains("value=\"" + student + "\"", mine.Post("/Student/ViewTranscript"));
        }

        [Fact]
        public void StudentChangesPasswordAndAWrongOldOneGoesToTheErrorPage()
        {
            var admin = Web.Admin();
            string student = AddStudent(admin);
            // change_paswd_db checks the old password against this account password, not the
            // Pass@1234 of the SignIn login.
            admin.Post("/Administrator/accMg", "name", student, "user", student.ToLower(), "passwd", "first");
            var web = SignIn(student);
            // A wrong old password lands on /Student/Error; two right changes in a row show each
            // new password is stored.
            Assert.Contains("<h2>Error</h2>", web.Post("/Student/change_paswd_db", "old", "wrong", "passwd", "second"));
            Assert.Equal("/Student/Error", web.Url);
            Assert.Contains("<h2>Student</h2>", web.Post("/Student/change_paswd_db", "old", "first", "passwd", "second"));
            Assert.Contains("<h2>Student</h2>", web.Post("/Student/change_paswd_db", "old", "second", "passwd", "third"));
        }
    }
}
