/*
 * Carries out teacher actions on the database: storing assignment files, loading and entering
 * marks, reading grades, recording attendance and finding students. Marks from a CSV upload and
 * from single entry go through the same bands to get a gpa. Each mark becomes a CourseGrade row
 * tagged with the student's current semester. saveMarksFile first stores the file as an Assignment
 * and then calls ReadCSV with the assignment name, so the file must already be under ~/Files/ with
 * that name. Each method creates its own context and commits it before returning.
 */
namespace SMS.Models
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;

    public class TeacherRepository : ITeacher
    {
        
         /// <summary>
         /// Records an uploaded file as an Assignment of the course named cName. The path is stored
         /// as given, and the first course with that name supplies CourseId.
         /// </summary>
         public void saveFileInDb(string add, string n, string cName)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            Assignment A = new Assignment();
            A.Name = n;
            A.path = add;
            A.CourseId = db.Courses.First<Course>(x => x.Name.Equals(cName)).Id;
            db.Assignments.Add(A);
            db.SaveChanges();
        }

         /// <summary>
         /// The marks sheet is saved as an Assignment and committed first. ReadCSV then reads it
         /// with a second context, using the course id already set on A.
         /// </summary>
         public void saveMarksFile(string path, string name, string course)
         {
             SMSModelContainer111 db = new SMSModelContainer111();
             Assignment A = new Assignment();
             A.Name = name;
             A.path = path;
             A.CourseId = db.Courses.First<Course>(x => x.Name.Equals(course)).Id;
             db.Assignments.Add(A);
             db.SaveChanges();

             ReadCSV(name, A.CourseId, path);
         }
         /// <summary>
         /// Opens the file named strFileName in the site's ~/Files/ folder and skips its header
         /// line. Each following row whose first column equals a student's name adds one
         /// CourseGrade, with the mark taken from the second column; rows with an unknown name are
         /// skipped. If course c is not found, no rows are read, but SaveChanges still runs with
         /// nothing pending.
         /// </summary>
         public void ReadCSV(string strFileName, int c, string path)
         {
             StreamReader stRdr = new StreamReader(HttpContext.Current.Server.MapPath("~/Files/") + strFileName);

             SMSModelContainer111 db = new SMSModelContainer111();

             string str = "";

             string[] strArr = null;

             stRdr.ReadLine();
             Course T = db.Courses.Find(c);

             if (T != null)
             {
                 while (!stRdr.EndOfStream)
                 {
                     str = stRdr.ReadLine();

                     strArr = str.Split(',');
                     var n = strArr[0];
                     Student S = db.Students.FirstOrDefault<Student>(x => x.Name.Equals(n));
                     if (S != null)
                     {
                         // x only chooses the band; Marks is parsed again from the same column.
                         double x = double.Parse(strArr[1]);

                         CourseGrade C = new CourseGrade();
                         C.Marks = double.Parse(strArr[1]);
                         C.Student = S;
                         // The grade gets the student's semester as it is at import time.
                         C.CSem = S.Sem;
                         C.Course = T;
                     

                         // Bands are checked from the top and each range includes its lower bound
                         // only, so 84.9 gets 3.7 and 85 gets 4.0. For example, a row "S,78" falls
                         // in the 75–80 band and gets 3.3. Any mark outside 50–100 gets 0.
                         if (x >= 85 && x <= 100)
                         {
                             C.gpa = 4.0;
                         }
                         else if (x >= 80 && x < 85)
                         {
                             C.gpa = 3.7;
                         }
                         else if (x >= 75 && x < 80)
                         {
                             C.gpa = 3.3;
                         }
                         else if (x >= 70 && x < 75)
                         {
                             C.gpa = 3.0;
                         }
                         else if (x >= 65 && x < 70)
                         {
                             C.gpa = 2.7;
                         }
                         else if (x >= 61 && x < 65)
                         {
                             C.gpa = 2.3;
                         }
                         else if (x >= 58 && x < 61)
                         {
                             C.gpa = 2.0;
                         }
                         else if (x >= 55 && x < 58)
                         {
                             C.gpa = 1.7;
                         }
                         else if (x >= 50 && x < 55)
                         {
                             C.gpa = 1.0;
                         }
                         else
                         {
                             C.gpa = 0;
                         }
                        
                         // Rows are only staged here. The single SaveChanges after the loop
                         // commits them, so an exception partway through, such as a non-numeric
                         // mark, leaves no rows saved.
                         db.CourseGrades.Add(C);
                     }
                 }

             }
             db.SaveChanges();
         }

        
         /// <summary>
         /// Runs the same query as StudentRepository.getAssignment, so marks sheets saved by
         /// saveMarksFile appear in the result alongside ordinary assignments.
         /// </summary>
         public List<Assignment> getAssignment(string cName)
         {
             SMSModelContainer111 db = new SMSModelContainer111();
             List<Assignment> lst = db.Assignments.Where(x => x.Course.Name.Equals(cName)).ToList<Assignment>();
             return lst;
         }

         /// <summary>
         /// Returns every grade row for the first course named course. techName must match an
         /// existing teacher, but that teacher is not used to filter the grades.
         /// </summary>
         public List<CourseGrade> getAllMarks(string course, string techName)
         {
             SMSModelContainer111 db = new SMSModelContainer111();
             List<CourseGrade> lst = new List<CourseGrade>();
             Teacher T = db.Teachers.First<Teacher>(x => x.Name.Equals(techName));
             if (T != null)
             {
                 Course C = db.Courses.First<Course>(x => x.Name.Equals(course));
                 if (C != null)
                 {
                     lst = db.CourseGrades.Where(x => x.CourseId.Equals( C.Id )).ToList<CourseGrade>();
                     return lst;
                 }
             }
             return null;
         }

        /// <summary>
        /// num is parsed before any query, so a non-numeric mark throws before the database is
        /// read. The method sets both navigation properties and their ids, uses the same gpa bands
        /// as ReadCSV, and returns true after committing one new row. Calling it again for the same
        /// student and course adds a second row instead of replacing the first.
        /// </summary>
        public bool saveMarksInDb(string course, string naam, string num)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            double marks = double.Parse(num);
            Student S = db.Students.First<Student>(x => x.Name.Equals(naam));
            if (S != null)
            {
                Course C = db.Courses.First<Course>(x => x.Name.Equals(course));
                if (C != null)
                {
                    CourseGrade X = new CourseGrade();
                    X.Course = C;
                    X.CSem = S.Sem;
                    X.CourseId = C.Id;
                    X.Marks = double.Parse(num);
                    X.Student = S;
                    X.StudentId = S.Id;

                    if (marks >= 85 && marks <= 100)
                    {
                        X.gpa = 4.0;
                    }
                    else if (marks >= 80 && marks < 85)
                    {
                        X.gpa = 3.7;
                    }
                    else if (marks >= 75 && marks < 80)
                    {
                        X.gpa = 3.3;
                    }
                    else if (marks >= 70 && marks < 75)
                    {
                        X.gpa = 3.0;
                    }
                    else if (marks >= 65 && marks < 70)
                    {
                        X.gpa = 2.7;
                    }
                    else if (marks >= 61 && marks < 65)
                    {
                        X.gpa = 2.3;
                    }
                    else if (marks >= 58 && marks < 61)
                    {
                        X.gpa = 2.0;
                    }
                    else if (marks >= 55 && marks < 58)
                    {
                        X.gpa = 1.7;
                    }
                    else if (marks >= 50 && marks < 55)
                    {
                        X.gpa = 1.0;
                    }
                    else
                    {
                        X.gpa = 0;
                    }
                   
                    db.CourseGrades.Add(X);
                    db.SaveChanges();
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first grade row matching both the course id and the student id, or null when
        /// there is none. If repeated entry has created several rows, no ordering decides which one
        /// comes back.
        /// </summary>
        public CourseGrade getMyResult(string Cname, string Sname )
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            List<CourseGrade> lst = new List<CourseGrade>();
            Student S = db.Students.First<Student>(x => x.Name.Equals(Sname));
            if (S != null)
            {
                Course C = db.Courses.First<Course>(x => x.Name.Equals(Cname));
                
                    if (C != null)
                    {
                        var A = db.CourseGrades.Where(x => x.CourseId.Equals(C.Id)).Where(y => y.StudentId.Equals( S.Id ));
                        if (A != null)
                        {
                           
                         return  A.FirstOrDefault<CourseGrade>();
                        }
                    }
                
            }

            return null;
        }

        /// <summary>
        /// Adds one attendance row for the first student with that name, tagged with the student's
        /// current semester. status and Dname are stored unchanged.
        /// </summary>
        public void saveAttInDb(string naam, int status, string Dname)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
         
                Student S = db.Students.First<Student>(x => x.Name.Equals(naam));
                if (S != null)
                {
                    Attendance A = new Attendance();
                    A.Date = Dname;
                    A.Sem = S.Sem;
                    A.Status = status;
                    A.Student = S;
             
                    db.Attendances.Add(A);
                    db.SaveChanges();

                }
            
        }

        /// <summary>
        /// Uses the same lookup as StudentRepository.getMyAtt and returns the student's attendance
        /// rows from all semesters.
        /// </summary>
        public List<Attendance> getMyAtt(string SName)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            List<Attendance> lst = new List<Attendance>();
            Student S = db.Students.First<Student>(x => x.Name.Equals(SName));
            if (S != null)
            {
                lst = db.Attendances.Where(x => x.StudentId.Equals(S.Id)).ToList<Attendance>();
             return lst;
            }
            return null;
        }

        /// <summary>
        /// Matches on display name rather than username and returns the first match.
        /// </summary>
        public Student searchName(string Sname)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            Student S = db.Students.First<Student>(x => x.Name.Equals(Sname));
            return S;
        }

        /// <summary>
        /// An unparsable sem leaves semester at 0, which then matches only students stored with Sem
        /// 0. Single needs exactly one student with that name in that semester and throws
        /// otherwise.
        /// </summary>
        public Student ViewPartTrans(string Sname, string sem)
        {
            SMSModelContainer111 db = new SMSModelContainer111();
            int semester;
            int.TryParse(sem, out semester);
            var S = db.Students.Where(z => z.Name.Equals(Sname) && z.Sem == semester);
            if (S != null)
            {
               return S.Single<Student>();
            }
            return null;
        }
    }

}
