/*
 * Carries two integer year values, last_passing_year and year.
 */
namespace SMS.BO
{
     public class FilterBO
    {
        public int last_passing_year { get; set; }
        public int year { get; set; }
    }
}
