/*
 * Serves a student's own data: attendance rows matched by student id, assignments matched by
 * course name, and a password change that needs the old password to match. Each method opens a
 * fresh context.
 */
namespace SMS.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public class StudentRepository : IStudent
    {
        public List<Attendance> getMyAtt(string SName)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            List<Attendance> lst = new List<Attendance>();
            Student S = db.Students.First<Student>(x => x.Name.Equals(SName));
            if (S != null)
            {
                // Attendance is matched on the id of the first student whose display name equals
                // SName, not on the username.
                lst = db.Attendances.Where(x => x.StudentId.Equals(S.Id)).ToList<Attendance>();
                return lst;
            }
            return null;
        }

        public List<Assignment> getAssignment(string cName)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            List<Assignment> lst = db.Assignments.Where(x => x.Course.Name.Equals(cName)).ToList<Assignment>();
            return lst;
        }

        /// <summary>
        /// Returns false and saves nothing when old differs from the stored password. On a match,
        /// the new password is written and committed.
        /// </summary>
        public bool savePasswd(string Name, string old, string passwd)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            Student x = db.Students.First<Student>(z => z.Name.Equals(Name));
            if (x.Password.Equals(old))
            {
                x.Password = passwd;
                db.SaveChanges();
                return true;
            }
           
            else {
                 return false;
            }

          
        }

        
    }

}
