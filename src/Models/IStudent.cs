/*
 * Declares what a student reads or changes: their attendance, course assignments and password.
 */
namespace SMS.Models
{
    using System.Collections.Generic;
  
    public interface IStudent
    {
        List<Attendance> getMyAtt(string SName);
        List<Assignment> getAssignment(string cName);
        bool savePasswd(string Name, string old, string passwd);
    }
}
