/*
 * Stores one mark for a student in a course, together with the gpa band derived from it and the
 * semester it was recorded in.
 */
namespace SMS
{
    public partial class CourseGrade
    {
        public int Id { get; set; }
        public double Marks { get; set; }
        public double gpa { get; set; }
        public int CSem { get; set; }
        public int StudentId { get; set; }
        public int CourseId { get; set; }
    
        public virtual Student Student { get; set; }
        public virtual Course Course { get; set; }
    }
}
