/*
 * One shape pairs a state id and name with a city id and name.
 */
namespace SMS.BO
{
   public class StateBO
    {
       public int State_Id { get; set; }
        public string State_Name { get; set; }

        public int city_Id { get; set; }
        public string city_Name { get; set; }
    }
}
