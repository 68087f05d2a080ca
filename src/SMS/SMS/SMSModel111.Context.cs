/*
 * Entity Framework context bound to the connection string named SMSModelContainer111, with one set
 * per table. Each repository method creates its own instance.
 */
namespace SMS
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class SMSModelContainer111 : DbContext
    {
        public SMSModelContainer111()
            : base("name=SMSModelContainer111")
        {
        }
    
        /// <summary>
        /// Throwing here stops Code First from building the model, so the model must come from the
        /// database-first mapping named in the connection string.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Student> Students { get; set; }
        public DbSet<Teacher> Teachers { get; set; }
        public DbSet<Course> Courses { get; set; }
        public DbSet<Submission> Submissions { get; set; }
        public DbSet<Assignment> Assignments { get; set; }
        public DbSet<CourseGrade> CourseGrades { get; set; }
        public DbSet<Attendance> Attendances { get; set; }
        public DbSet<Admin> Admins { get; set; }
    }
}
