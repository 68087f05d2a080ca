/*
 * End-to-end tests of sign-in, accounts and groups, driven through the site's pages with the Web
 * client. Each test makes its own records under names from Web.Unique. It finds their ids by
 * scraping the list pages with RefIdOf, then follows each record from add through edit to delete.
 * The checks read the HTML or plain text that comes back and the client's final Url.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace SMS.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Takes the word-character cell that comes just before a cell holding exactly the name, so
        /// "&lt;td&gt;GROUP7&lt;/td&gt; &lt;td&gt;g1&lt;/td&gt;" gives "GROUP7" for g1. The name
        /// goes into the pattern as is. When no row matches, Groups[1].Value is "", which is why
        /// the later StartsWith and Equal checks fail instead of throwing.
        /// </summary>
        static string RefIdOf(string listPage, string name)
        {
            return Regex.Match(listPage, @"<td>(\w+)</td>\s*<td>" + name + "</td>").Groups[1].Value;
        }

        [Fact]
        public void GroupIsAddedEditedListedAndDeleted()
        {
            var web = Web.Admin();
            string name = Web.Unique("group");
            // The group is saved active (flag true), and the confirmation text is in the page that
            // comes back.
            Assert.Contains("Group details saved successfully", web.Post("/Group/AddGroup", "name", name, "flag", "true"));
            string id = RefIdOf(web.Get("/Group/GetAllGroupDetails"), name);
            Assert.StartsWith("GROUP", id);
            // The edit form must come back prefilled with the saved name.
            Assert.Contains("value=\"" + name + "\"", web.Get("/Group/EditGroupDetails?ref_id=" + id));
            // Posting the edit answers with the list page itself, so the renamed row is looked up
            // in this response rather than in a new request.
            string list = web.Post("/Group/EditGroupDetails", "ref_id", id, "name", name + "x", "flag", "false");
            // Renaming must keep the same ref_id, not create a new group.
            Assert.Equal(id, RefIdOf(list, name + "x"));
            // DeleteGroup also answers with the list, which must no longer hold the renamed row.
            Assert.DoesNotContain("<td>" + name + "x</td>", web.Get("/Group/DeleteGroup?ref_id=" + id));
        }

        [Fact]
        public void UserIsAddedLogsInIsEditedAndDeleted()
        {
            var web = Web.Admin();
            string name = Web.Unique("user");
            // The seeded GROUP1 (Administrator) must be offered on the add form, since both this
            // test and the others put new users in it.
            Assert.Contains("<option value=\"GROUP1\">Administrator</option>", web.Get("/User/AddUser"));
            // a password that breaks the rules saves nobody
            string refused = web.Post("/User/AddUser", "selectedfieldid", "GROUP1", "new_username", name, "new_password", "short", "email", "u@s.l", "flag", "true");
            // Nothing may be saved when the password is refused, and the model error is shown as a
            // list item.
            Assert.DoesNotContain("User details Saved successfully", refused);
            Assert.Contains("<li>Invalid password format</li>", refused);
            // IsUnique answers the bare text True or False. Here True proves the refused post
            // stored nothing.
            Assert.Equal("True", web.Get("/User/IsUnique?FieldValue=" + name));
            Assert.Contains("User details Saved successfully", web.Post("/User/AddUser", "selectedfieldid", "GROUP1",
                "new_username", name, "new_password", "Pass@1234", "email", "u@s.l", "flag", "true"));
            Assert.Equal("False", web.Get("/User/IsUnique?FieldValue=" + name));
            // A fresh client with no session signs in as the new user, and a good sign-in ends on
            // the dashboard.
            Assert.Contains("<h2>Dashboard</h2>", new Web().Post("/Login/UserLogin", "username", name, "password", "Pass@1234"));

            string id = RefIdOf(web.Get("/User/GetAllUserDetails"), name);
            Assert.Contains("value=\"u@s.l\"", web.Get("/User/EditUserDetails?ref_id=" + id));
            // The edit resends the same password, so only the email changes. The response is the
            // list, which shows the new address.
            string list = web.Post("/User/EditUserDetails", "ref_id", id, "group_id", "GROUP1", "new_username", name,
                "new_password", "Pass@1234", "email", "changed@s.l", "flag", "true");
            Assert.Contains("<td>changed@s.l</td>", list);
            web.Get("/User/DeleteUser?ref_id=" + id);
            // After the delete the name is free again, so the user row is gone and not just hidden
            // from the list.
            Assert.Equal("True", web.Get("/User/IsUnique?FieldValue=" + name));
        }

        [Fact]
        public void UniquenessCheckAnswersForTakenAndFreeNames()
        {
            var web = new Web();
            Assert.Contains("name=\"TableName\"", web.Get("/Validation/Index"));
            // The general check takes the table and column from the query. An existing value gives
            // False, and a free one gives True.
            Assert.Equal("False", web.Get("/Validation/IsUnique?FieldValue=admin&FieldName=username&TableName=tbl_User_detail"));
            Assert.Equal("True", web.Get("/Validation/IsUnique?FieldValue=nobody&FieldName=username&TableName=tbl_User_detail"));
            // An unknown table also answers False, the same as a taken value, so the caller cannot
            // tell the two apart.
            Assert.Equal("False", web.Get("/Validation/IsUnique?FieldValue=x&FieldName=username&TableName=no_such_table"));
        }

        [Fact]
        public void PasswordChangesOnlyWithTheRightOldPasswordThenLogout()
        {
            string name = Web.Unique("pw");
            // The user is made by the admin client. Only the new client below is signed in as that
            // user.
            Web.Admin().Post("/User/AddUser", "selectedfieldid", "GROUP1", "new_username", name,
                "new_password", "Pass@1234", "email", "p@s.l", "flag", "true");
            var web = new Web();
            web.Post("/Login/UserLogin", "username", name, "password", "Pass@1234");
            // The wrong old password is refused even though the new pair matches.
            Assert.Contains("couldnt be changed", web.Post("/Logout/ChangePassword",
                "oldpassword", "Wrong@123", "new_password", "Next@1234", "conf_new_password", "Next@1234"));
            Assert.Contains("has been changed successfully", web.Post("/Logout/ChangePassword",
                "oldpassword", "Pass@1234", "new_password", "Next@1234", "conf_new_password", "Next@1234"));
            web.Get("/Logout/Logout");
            // Url is where the client ended after the logout request, here the sign-in page.
            Assert.Equal("/Login/UserLogin", web.Url);
            // The same client signs in again after logout, and only the new password is tried, so
            // the change must have been stored.
            Assert.Contains("<h2>Dashboard</h2>", web.Post("/Login/UserLogin", "username", name, "password", "Next@1234"));
        }

        [Fact]
        public void DashboardPagesShowAndTheirFormsReturnToIndex()
        {
            var web = Web.Admin();
            Assert.Contains("<h2>Details</h2>", web.Get("/Dashboard/Details/1"));
            Assert.Contains("<h2>Create</h2>", web.Get("/Dashboard/Create"));
            Assert.Contains("<h2>Edit</h2>", web.Get("/Dashboard/Edit/1"));
            Assert.Contains("<h2>Delete</h2>", web.Get("/Dashboard/Delete/1"));
            // The posted field is a placeholder. The check is that both form posts go back to the
            // dashboard index.
            Assert.Contains("<h2>Dashboard</h2>", web.Post("/Dashboard/Create", "x", "1"));
            Assert.Contains("<h2>Dashboard</h2>", web.Post("/Dashboard/Delete/1", "x", "1"));
        }

        [Fact]
        public void ModelFailureLandsOnTheErrorPage()
        {
            var web = Web.Admin();
            string group = Web.Unique("busy");
            web.Post("/Group/AddGroup", "name", group, "flag", "true");
            string id = RefIdOf(web.Get("/Group/GetAllGroupDetails"), group);
            // The member is put in the new group by its id, which is what makes the delete below
            // fail.
            web.Post("/User/AddUser", "selectedfieldid", id, "new_username", Web.Unique("member"),
                "new_password", "Pass@1234", "email", "m@s.l", "flag", "true");
            // the group still has a member: the delete fails in the database
            string page = web.Get("/Group/DeleteGroup?ref_id=" + id);
            // The failure is not shown in place: the client ends on the error page, whose text is
            // checked next.
            Assert.Equal("/PageNotFound/errPageNotFound", web.Url);
            Assert.Contains("could not be processed", page);
        }
    }
}
