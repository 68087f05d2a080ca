/*
 * Declares credential checks, a username availability lookup, and account creation by user type.
 */
namespace SMS.Models
{
    public interface ILogin
    {
        bool checkUser(string name, string passwd, string type);
        bool findUserName(string str);
        void saveMyUser(string user, string paswd, string type, string name, string addrs);
    }
}
