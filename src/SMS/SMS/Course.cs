namespace SMS
{
    using System.Collections.Generic;
    
    public partial class Course
    {
        public Course()
        {
            this.Submissions = new HashSet<Submission>();
            this.Assignments = new HashSet<Assignment>();
            this.CourseGrades = new HashSet<CourseGrade>();
            this.Students = new HashSet<Student>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<Submission> Submissions { get; set; }
        public virtual ICollection<Assignment> Assignments { get; set; }
        public virtual ICollection<CourseGrade> CourseGrades { get; set; }
        public virtual ICollection<Student> Students { get; set; }
    }
}
