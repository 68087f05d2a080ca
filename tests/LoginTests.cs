using System;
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
            Assert.Contains("Groups", page);
            Assert.Contains("Users", page);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var web = new Web();
            string page = web.Post("/Login/UserLogin", "username", "admin", "password", "Wrong@123");
            Assert.Equal("/Login/UserLogin", web.Url);
            Assert.Contains("Please enter Valid credentials", page);
        }

        [Fact]
        public void UserWhoseFlagIsFalseIsNotAuthorized()
        {
            string name = "off" + DateTime.Now.Ticks;
            Db.Scalar("school", "insert into tbl_User_detail (username, password, group_id, email, flag) values (@p0, 'Pass@1234', 'GROUP1', 'x@y.z', false)", name);
            string page = new Web().Post("/Login/UserLogin", "username", name, "password", "Pass@1234");
            Assert.Contains("You are Not Authorized", page);
        }
    }
}
