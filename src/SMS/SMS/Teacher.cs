/*
 * Teacher account row with login fields, an address, and navigation collections to courses and
 * submissions, which the constructor starts as empty sets.
 */
namespace SMS
{
    using System.Collections.Generic;
    
    public class Teacher
    {
        public Teacher()
        {
            this.Courses = new HashSet<Course>();
            this.Submissions = new HashSet<Submission>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
        public string Address { get; set; }
    
        public virtual ICollection<Course> Courses { get; set; }
        public virtual ICollection<Submission> Submissions { get; set; }
    }
}
