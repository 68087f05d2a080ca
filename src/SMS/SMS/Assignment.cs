namespace SMS
{
    public partial class Assignment
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string path { get; set; }
        public int CourseId { get; set; }
    
        public virtual Course Course { get; set; }
    }
}
