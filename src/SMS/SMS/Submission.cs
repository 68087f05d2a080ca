/*
 * Links a submitted file, by its name and path, to the student who submitted it, a teacher and a
 * course.
 */
namespace SMS
{
    public class Submission
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public int StudentId { get; set; }
        public int TeacherId { get; set; }
        public int CourseId { get; set; }
    
        public virtual Student Student { get; set; }
        public virtual Teacher Teacher { get; set; }
        public virtual Course Course { get; set; }
    }
}
