/*
 * Checks logins and creates accounts against the SMSModelContainer111 database, and each method
 * opens its own context. checkUser picks the Teachers, Students or Admins set from the type
 * string. findUserName looks for a username clash across teachers and students. saveMyUser adds a
 * teacher or a student and commits it.
 */
namespace SMS.Models
{
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.UI;

    public class LoginRepository : ILogin
    {
        /// <summary>
        /// Returns true only when a row in the set chosen by t has both the given username and
        /// password. The type must be exactly "Teacher", "Student" or "Administrator", since Equals
        /// is case-sensitive, and any other value returns false. The first query only decides
        /// whether the second one runs, so a missing username and a wrong password both give false.
        /// </summary>
        public bool checkUser(string name, string passwd, string t)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
        if (t.Equals("Teacher"))
            {
                bool userExists = db.Teachers.Any<Teacher>(x => x.UserName.Equals(name));
                if (userExists)
                {
                    bool passwordMatches = db.Teachers.Any<Teacher>(x => x.UserName.Equals(name) && x.Password.Equals(passwd));
                    if (passwordMatches)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;

            }
            else if (t.Equals("Student"))
            {
                bool userExists = db.Students.Any<Student>(x => x.UserName.Equals(name));
                if (userExists)
                {
                    bool passwordMatches = db.Students.Any<Student>(x => x.UserName.Equals(name) && x.Password.Equals(passwd));
                    if (passwordMatches)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            else if (t.Equals("Administrator"))
            {
                bool userExists = db.Admins.Any<Admin>(x => x.UserName.Equals(name));
                if (userExists)
                {
                    bool passwordMatches = db.Admins.Any<Admin>(x => x.UserName.Equals(name) && x.Password.Equals(passwd));
                    if (passwordMatches)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the name is free and false when any teacher or student already has it.
        /// The Students set is queried only when no teacher matches.
        /// </summary>
        public bool findUserName(string str)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            bool teacherHasName = db.Teachers.Any<Teacher>(x => x.UserName.Equals(str));
            if (!teacherHasName)
            {
                bool studentHasName = db.Students.Any<Student>(x => x.UserName.Equals(str));
                if (studentHasName)
                    return false;
                else
                    return true;
            }
            else
            return false;
        }
        /// <summary>
        /// Any type other than "Teacher" creates a student, which always starts at semester 1. Both
        /// paths are committed by the single SaveChanges at the end.
        /// </summary>
        public void saveMyUser(string user, string paswd, string type, string name, string addrs)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            if (type.Equals("Teacher"))
            {
                Teacher T = new Teacher();
                T.Name = name;
                T.UserName = user;
                T.Password = paswd;
                T.Address = addrs;
                db.Teachers.Add(T);
            }
            else
            {
                Student T = new Student();
                T.Name = name;
                T.Address = addrs;
                T.Sem = 1;
                T.UserName = user;
                T.Password = paswd;
                db.Students.Add(T);
            }
            db.SaveChanges();
        }
    }
   
}
