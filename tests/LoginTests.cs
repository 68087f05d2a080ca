/*
 * Signs in through the MVC login form and checks where each outcome leads: the dashboard and menus
 * for the administrator, the credentials message for a wrong password, and the not-authorized
 * message for a user saved with flag false. After each refused sign-in, Login/Index redirects back
 * to the login form, showing that no session was kept.
 */
using Xunit;

namespace SMS.Tests
{
    public class LoginTests
    {
        [Fact]
        public void LoginPageShowsTheForm()
        {
            string page = new Web().Get("/Login/UserLogin");
            Assert.Contains("name=\"username\"", page);
            Assert.Contains("name=\"password\"", page);
        }

        [Fact]
        public void AdministratorLogsInAndSeesTheMenus()
        {
            var web = new Web();
            string page = web.Post("/Login/UserLogin", "username", "admin", "password", "Admin@123");
            Assert.Contains("<h2>Dashboard</h2>", page);
            Assert.Contains(">Groups</a>", page);
            Assert.Contains(">Users</a>", page);
            Assert.Contains("You are signed in as admin", web.Get("/Login/Index"));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var web = new Web();
            string page = web.Post("/Login/UserLogin", "username", "admin", "password", "Wrong@123");
            Assert.Contains("Please enter Valid credentials", page);
            web.Get("/Login/Index");
            Assert.Equal("/Login/UserLogin", web.Url);
        }

        [Fact]
        public void UserWhoseFlagIsFalseIsNotAuthorizedNorSignedIn()
        {
            string name = Web.Unique("off");
            // Created through the administrator's AddUser in GROUP1 with flag false, then signed
            // in from a new Web.
            Web.Admin().Post("/User/AddUser", "selectedfieldid", "GROUP1", "new_username", name,
                "new_password", "Pass@1234", "email", "x@y.z", "flag", "false");
            var web = new Web();
            Assert.Contains("You are Not Authorized", web.Post("/Login/UserLogin", "username", name, "password", "Pass@1234"));
            web.Get("/Login/Index");
            Assert.Equal("/Login/UserLogin", web.Url);
        }
    }
}
