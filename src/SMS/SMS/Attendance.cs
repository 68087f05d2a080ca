namespace SMS
{
    public partial class Attendance
    {
        public int Id { get; set; }
        public int Sem { get; set; }
        public int Status { get; set; }
        public string Date { get; set; }
        public int StudentId { get; set; }
    
        public virtual Student Student { get; set; }
    }
}
