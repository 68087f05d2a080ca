/*
 * Declares the administrator operations: adding, updating and deleting teacher and student
 * records, setting management credentials, and recording and reading course marks.
 */
namespace SMS.Models
{
    using System.Collections.Generic;

    public interface IAdministrator
    {
        void AddTechInDb(string name, string add, string course, string user, string passwd);
        void AddStdInDb(string name, string add, string sem, string user, string passwd);
        void UpStdInDb(string name, string newName, string add, string sem);
        void UpTechInDb(string name, string newName, string add);
        void DelInDb(string name, string options);
        void MgmtInDb(string name, string user, string passwd);
        /// <summary>
        /// The four mark members below have the same signatures as those in ITeacher.
        /// </summary>
        bool saveMarksInDb(string course, string naam, string num);
        void saveMarksFile(string path, string name, string course);
        List<CourseGrade> getAllMarks(string course, string techName);
        CourseGrade getMyResult(string Cname, string Sname);
    }
}
