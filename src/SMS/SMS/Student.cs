/*
 * Student account row with login fields, a current semester, and navigation collections to
 * submissions, attendance, grades and courses.
 */
namespace SMS
{
    using System.Collections.Generic;
    
    public class Student
    {
        /// <summary>
        /// The collections start empty, so code can add to them without checking for null.
        /// </summary>
        public Student()
        {
            this.Submissions = new HashSet<Submission>();
            this.Attendances = new HashSet<Attendance>();
            this.CourseGrades = new HashSet<CourseGrade>();
            this.Courses = new HashSet<Course>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// The current semester. Students created by saveMyUser start at 1, and grades and
        /// attendance copy this value when they are recorded.
        /// </summary>
        public int Sem { get; set; }
    
        public virtual ICollection<Submission> Submissions { get; set; }
        public virtual ICollection<Attendance> Attendances { get; set; }
        public virtual ICollection<CourseGrade> CourseGrades { get; set; }
        public virtual ICollection<Course> Courses { get; set; }
    }
}
