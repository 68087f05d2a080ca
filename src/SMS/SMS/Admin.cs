/*
 * Holds administrator login credentials, which LoginRepository.checkUser checks.
 */
namespace SMS
{
    public partial class Admin
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
