namespace SMS.Models
{
    public interface ILogin
    {
        bool checkUser(string name, string passwd, string type);
        bool findUserName(string str);
        void saveMyUser(string n1, string n2, string n3, string n4, string n5);
    }
}
