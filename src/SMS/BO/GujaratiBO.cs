/*
 * Holds Gujarati captions as public static string fields. Its 27 names are the same as HindiBO's,
 * and 23 of them also appear with identical spelling in EnglishBO. Like the English fields, these
 * are not readonly, so an assignment changes the text for every reader in the process.
 */
namespace SMS.BO
{
    public class GujaratiBO
    {
        public static string Dashboard = "ડેશબોર્ડ";
        public static string Profile = "પ્રોફાઇલ";
        public static string Setting = "સેટિંગ";
        public static string Create_group = "જૂથ બનાવો";
        public static string Add_group = "જૂથ ઉમેરો";
        public static string Group_name = "જૂથનું નામ";
        public static string Status = "સ્થિતિ";
        public static string Create = "બનાવો";
        public static string Add_Standard = "ધોરણ ઉમેરો";
        public static string Active = "સક્રિય";
        public static string Inactive = "નિષ્ક્રિય";
        public static string Back_to_List = "સૂચિમાં પાછા ફરો";
        /// <summary>
        /// Case matters: Edit_Group_Details and Edit_Standard_Details are not the same members as
        /// EnglishBO's Edit_group_details and Edit_Standard_details.
        /// </summary>
        public static string Edit_Group_Details = "વિગતો સંપાદિત કરો";
        public static string Edit_Standard_Details = "વિગતો સંપાદિત કરોरें";
        public static string Edit_details = "વિગતો સંપાદિત કરો";
        public static string Save = "સાચવો";
        public static string Group_List = "જૂથની સૂચિ";
        public static string Reference_Id = "સંદર્ભ આઈડી";
        public static string standard_id = "માનક આઈડી";
        public static string Standard_Name = "માનક નામ";
        public static string Group_Name = "જૂથનું નામ";
        public static string Create_date = "બનાવવાની તારીખ";
        public static string Update_date = "અપડેટ કરો";
        public static string Edit = "સંપાદિત કરો";
        public static string Delete = "કાઢી નાંખો";

        /// <summary>
        /// isuniquevalidation and deleteconfirmaion_msg have no field of that name in EnglishBO, so
        /// only the Gujarati and Hindi classes supply them.
        /// </summary>
        public static string isuniquevalidation = "જૂથનું નામ પહેલેથી હાજર છે. કૃપા કરી બીજું નામ પ્રયાસ કરો";
        public static string deleteconfirmaion_msg = "શું તમે ખરેખર કાઢી નાખવા માગો છો?";
    }
}
