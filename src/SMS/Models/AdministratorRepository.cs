/*
 * Implements IAdministrator on the SMSModelContainer111 data context, opening a fresh context in
 * each method. Teachers, students and courses are looked up by Name, so names serve as their keys.
 * Marks reach CourseGrades in two ways: saveMarksInDb grades a single score, and saveMarksFile
 * records the uploaded file as an Assignment and then calls ReadCSV, which grades every row. Both
 * turn a score into a GPA with the same bands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace SMS.Models
{
    public class AdministratorRepository: IAdministrator
    {

        public List<CourseGrade> getAllMarks(string course, string techName)
        {
            SMSModelContainer111 sms = new SMSModelContainer111();
            List<CourseGrade> marks = new List<CourseGrade>();
            // First throws InvalidOperationException when no teacher has this name.
            Teacher Tech = sms.Teachers.First(x => x.Name.Equals(techName));

            if (Tech != null)
            {
                // The course is searched in this teacher's own Courses, so the name must be one
                // this teacher teaches; its Id then fetches the Course through the context.
                Course cid = sms.Courses.Find(Tech.Courses.First(x => x.Name.Equals(course)).Id);
                if (cid != null)
                {
                    // Returns every student's grade in that course; for a course with Id 3, every
                    // CourseGrade row whose CourseId is 3.
                    marks = sms.CourseGrades.Where(x => x.CourseId.Equals(cid.Id)).ToList();


                    return marks;
                }
                return null;
            }
            return null;
        }

        public void AddTechInDb(string name, string add, string course, string user, string passwd)
        {

            SMSModelContainer111 sms = new SMSModelContainer111();
            Teacher obj = new Teacher();
            obj.Name = name;
            obj.UserName = user;
            obj.Password = passwd;
            obj.Address = add;
            // The course must already exist under this name; the new teacher and the link to that
            // course are written in one SaveChanges.
            Course cid = sms.Courses.First(x => x.Name.Equals(course));
            if (cid != null)
            {
                obj.Courses.Add(cid);
                sms.Teachers.Add(obj);
                sms.SaveChanges();
            }


        }

        //adding student
        public void AddStdInDb(string name, string add, string sem, string user, string passwd)
        {

            SMSModelContainer111 sms = new SMSModelContainer111();
            Student obj = new Student();
            obj.Name = name;
           
            obj.Address = add;
            // sem must be an integer string; Int32.Parse throws on text such as "2nd", and nothing
            // is saved.
            obj.Sem = Int32.Parse(sem);
          
         

            sms.Students.Add(obj);
            sms.SaveChanges();


        }

        //update student

        public void UpStdInDb(string name, string newName, string add, string sem)
        {

            SMSModelContainer111 sms = new SMSModelContainer111();
            // The student is matched by current name; name, address and semester are then
            // overwritten in place and saved.
            Student obj = sms.Students.First(x => x.Name.Equals(name));
            if (obj != null)
            {
                obj.Name = newName;
                obj.Address = add;
                obj.Sem = Int32.Parse(sem);
                sms.SaveChanges();
            }


        }

        //Update Teacher
        public void UpTechInDb(string name, string newName, string add)
        {

            SMSModelContainer111 sms = new SMSModelContainer111();
            Teacher obj = sms.Teachers.First(x => x.Name.Equals(name));
            if (obj != null)
            {
                obj.Name = newName;
                obj.Address = add;
                sms.SaveChanges();

            }




        }



        //Delete Account Function
        public void DelInDb(string name, string options)
        {
            SMSModelContainer111 sms = new SMSModelContainer111();

            // The comparison is exact and case-sensitive: "Teacher" removes a teacher, and any
            // other value, "teacher" included, removes a student with that name.
            if (options.Equals("Teacher"))
            {
                Teacher tech = sms.Teachers.First(x => x.Name.Equals(name));
                sms.Teachers.Attach(tech);
                sms.Teachers.Remove(tech);

                sms.SaveChanges();
            }
            else
            {
                Student std = sms.Students.First(x => x.Name.Equals(name));
                sms.Students.Attach(std);
                sms.Students.Remove(std);
                sms.SaveChanges();
            }

        }




        //configuring Login Account

        public void MgmtInDb(string name, string user, string passwd)
        {
            SMSModelContainer111 sms = new SMSModelContainer111();

            // FirstOrDefault gives null when no student matches, which moves the search on to
            // teachers; if a student and a teacher share the name, only the student is updated,
            // and if neither matches nothing changes.
            Student std = sms.Students.FirstOrDefault(x => x.Name.Equals(name));
            if (std != null)
            {
                std.UserName = user;
                std.Password = passwd;
                sms.SaveChanges();
            }
            else
            {
                Teacher tech = sms.Teachers.FirstOrDefault(x => x.Name.Equals(name));
                if (tech != null)
                {
                    tech.UserName = user;
                    tech.Password = passwd;
                    sms.SaveChanges();
                }

            }


        }


        /// <summary>
        /// The sheet is stored first as an Assignment of the course, and then read row by row into
        /// grades.
        /// </summary>
        public void saveMarksFile(string path, string name, string course)
        {
            

            SMSModelContainer111 sms = new SMSModelContainer111();
            Assignment assg = new Assignment();
            assg.Name = name;
            assg.path = path;
            Course cid = sms.Courses.First(x => x.Name.Equals(course));
            assg.CourseId = cid.Id;

            sms.Assignments.Add(assg);
            sms.SaveChanges();

            // ReadCSV reopens the file by name under ~/Files, the folder the controllers save
            // uploads into.
            ReadCSV(name,assg.CourseId,path);
           
        }


        //Reading CSV File from the file path.
        public void ReadCSV(string strFileName, int c, string path)
        {

            // The folder is resolved through HttpContext.Current, so this runs only inside a web
            // request.
            StreamReader sr = new StreamReader(HttpContext.Current.Server.MapPath("~/Files/") + strFileName);


            SMSModelContainer111 sm = new SMSModelContainer111();
            string line = "";
            string[] arr = null;
            // Skips the header row; every later line is read as name,marks, so a row naming a
            // student with 82 becomes Marks 82 and gpa 3.7.
            sr.ReadLine();
            Course course = sm.Courses.Find(c);
            if (course != null)
            {
                while (sr.EndOfStream != true)
                {
                    line = sr.ReadLine();
                    arr = line.Split(',');
                    string name = arr[0];
                    // Rows whose name matches no student are skipped; for a match, the student's
                    // current Sem is copied into CSem.
                    Student std = sm.Students.FirstOrDefault(x => x.Name.Equals(name));
                    if (std != null)
                    {

                        // A mark that is not a number throws here and ends the import before
                        // SaveChanges, so no row from the file is saved.
                        double marks = double.Parse(arr[1]);
                        CourseGrade obj = new CourseGrade();

                        obj.Marks = double.Parse(arr[1]);
                        obj.Student = std;
                        obj.CSem = std.Sem;
                        obj.Course = course;
                        // The bands include their lower bound: 85 to 100 gives 4.0, 80 to under 85
                        // gives 3.7, and so on down to 50 to under 55 giving 1.0. Anything below
                        // 50 or above 100 gives 0.0, so 84.9 gives 3.7, 85 gives 4.0 and 60.5
                        // gives 2.0.
                        if (marks >= 85 && marks <= 100)
                        {
                            obj.gpa = 4.0;
                        }
                        else if (marks >= 80 && marks < 85)
                        {
                            obj.gpa = 3.7;
                        }
                        else if (marks >= 75 && marks < 80)
                        {
                            obj.gpa = 3.3;
                        }
                        else if (marks >= 70 && marks < 75)
                        {
                            obj.gpa = 3.0;
                        }
                        else if (marks >= 65 && marks < 70)
                        {
                            obj.gpa = 2.7;
                        }
                        else if (marks >= 61 && marks < 65)
                        {
                            obj.gpa = 2.3;
                        }
                        else if (marks >= 58 && marks < 61)
                        {
                            obj.gpa = 2.0;
                        }
                        else if (marks >= 55 && marks < 58)
                        {
                            obj.gpa = 1.7;
                        }
                        else if (marks >= 50 && marks < 55)
                        {
                            obj.gpa = 1.0;
                        }
                        else
                        {
                            obj.gpa = 0.0;
                        }




                        sm.CourseGrades.Add(obj);
                    }

                 


                }

            }
            sr.Close();
            
            // All grades from the file sit in one context and are written by a single SaveChanges.
            sm.SaveChanges();

        }

        public bool saveMarksInDb(string course, string naam, string num)
        {


            SMSModelContainer111 sms = new SMSModelContainer111();

            // num must parse as a double; a value such as "abc" throws before any lookup.
            double marks = double.Parse(num);
            
            Student student = sms.Students.First(x => x.Name.Equals(naam));
            if (student != null)
            {
                Course cid = sms.Courses.First(x => x.Name.Equals(course));
                if (cid != null)
                {
                    CourseGrade obj = new CourseGrade();
                    // Both the navigation properties and the foreign-key ids are set, and CSem
                    // takes the student's semester as it is now.
                    obj.Course = cid;
                    obj.CSem = student.Sem;
                    obj.CourseId = cid.Id;
                    obj.Marks = double.Parse(num);
                    obj.Student = student;
                    obj.StudentId = student.Id;
                    // Same bands as ReadCSV; for example 72 gives 3.0 and 49.5 gives 0.0.
                    if (marks >= 85 && marks <= 100)
                    {
                        obj.gpa = 4.0;
                    }
                    else if (marks >= 80 && marks < 85)
                    {
                        obj.gpa = 3.7;
                    }
                    else if (marks >= 75 && marks < 80)
                    {
                        obj.gpa = 3.3;
                    }
                    else if (marks >= 70 && marks < 75)
                    {
                        obj.gpa = 3.0;
                    }
                    else if (marks >= 65 && marks < 70)
                    {
                        obj.gpa = 2.7;
                    }
                    else if (marks >= 61 && marks < 65)
                    {
                        obj.gpa = 2.3;
                    }
                    else if (marks >= 58 && marks < 61)
                    {
                        obj.gpa = 2.0;
                    }
                    else if (marks >= 55 && marks < 58)
                    {
                        obj.gpa = 1.7;
                    }
                    else if (marks >= 50 && marks < 55)
                    {
                        obj.gpa = 1.0;
                    }
                    else
                    {
                        obj.gpa = 0.0;
                    }
                    // Each call adds a new CourseGrade row; an earlier grade for the same student
                    // and course stays in place.
                    sms.CourseGrades.Add(obj);
                    sms.SaveChanges();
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

            // True is returned only after SaveChanges has run.
            return true;
        }



        public CourseGrade getMyResult(string Cname, string Sname)
        {
            SMSModelContainer111 sms = new SMSModelContainer111();

            List<CourseGrade> marks = new List<CourseGrade>();
            Student std = sms.Students.First(x => x.Name.Equals(Sname));

            if (std != null)
            {
                Course cobj = sms.Courses.First(x => x.Name.Equals(Cname));
                if (cobj != null)
                {
                    // Filters grades by course and then by student; the query runs when
                    // FirstOrDefault is called, which returns the first matching grade or null
                    // when there is none.
                    var id = sms.CourseGrades.Where(x => x.CourseId.Equals(cobj.Id)).Where(y => y.StudentId.Equals(std.Id));
                    if (id != null)
                    {
                        return id.FirstOrDefault();
                    }
                }
            }

            return null;
        }
    }
}
