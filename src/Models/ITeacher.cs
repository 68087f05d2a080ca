/*
 * Declares teacher operations on assignments, marks, attendance and student lookup.
 * TeacherRepository implements it against the database.
 */
namespace SMS.Models
{
    using System.Collections.Generic;

    public interface ITeacher
    {
        void saveFileInDb(string path, string name, string course);
        List<Assignment> getAssignment(string cName);
        void saveMarksFile(string path, string name, string course);
        bool saveMarksInDb(string course, string naam, string num);
        List<CourseGrade> getAllMarks(string course, string techName);
        CourseGrade getMyResult(string Cname, string Sname);
        /// <summary>
        /// In TeacherRepository, status is stored as the given integer and Dname becomes the
        /// attendance date string.
        /// </summary>
        void saveAttInDb(string naam, int status, string Dname);
        List<Attendance> getMyAtt(string Sname);
        Student searchName(string Sname);
        Student ViewPartTrans(string Sname, string sem);
    }
}
