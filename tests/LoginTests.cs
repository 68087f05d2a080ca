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
    }
}
