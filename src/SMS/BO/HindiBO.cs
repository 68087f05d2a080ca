/*
 * Holds Hindi captions as public static string fields, with the same 27 names as GujaratiBO.
 * Twenty-three of those names also exist with identical spelling in EnglishBO. The fields are
 * mutable statics shared by the whole process.
 */
namespace SMS.BO
{
    public class HindiBO
    {
        public static string Dashboard = "डैशबोर्ड";
        public static string Profile = "प्रोफाइल";
        public static string Setting = "सेटिंग";
        public static string Create_group = "समूह बनाएँ";
        public static string Add_group = "समूह जोड़ें";
        public static string Group_name = "समूह का नाम";
        public static string Status = "स्थिति";
        public static string Create = "सर्जन करना";
        public static string Add_Standard = "कक्षा";
        public static string Active = "सक्रिय";
        public static string Inactive = "निष्क्रिय";
        public static string Back_to_List = "दोबारा सूची को जाएं";
        /// <summary>
        /// Edit_Group_Details and Edit_Standard_Details differ in letter case from EnglishBO's
        /// Edit_group_details and Edit_Standard_details, so they are distinct members.
        /// </summary>
        public static string Edit_Group_Details = "समूह विवरण संपादित करें";
        public static string Edit_Standard_Details = "मानक विवरण संपादित करें";
        public static string Edit_details = "विवरण संपादित करें";
        public static string Save = "बचाओ";
        public static string Group_List = "समूह सूची";
        public static string Reference_Id = "संदर्भ आईडी";
        public static string standard_id = "मानक आईडी";
        public static string Standard_Name = "मानक नाम";
        public static string Group_Name = "समूह का नाम";
        public static string Create_date = "तारीख बनाना";
        public static string Update_date = "बनाने की तारीख";
        public static string Edit = "संपादित करें";
        public static string Delete = "हटाना";
        /// <summary>
        /// These two messages, the taken-group-name warning and the delete confirmation, exist only
        /// in the Hindi and Gujarati classes, under these exact spellings.
        /// </summary>
        public static string isuniquevalidation = "समूह का नाम पहले से मौजूद है। कृपया दूसरे नाम का प्रयास करें";
        public static string deleteconfirmaion_msg = "क्या आप वाकई हटाना चाहते हैं?";
    }
}
