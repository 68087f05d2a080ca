/*
 * Upload folders as app-relative "~" paths that must be mapped to physical paths before use; files
 * under App_Data are not served directly by ASP.NET.
 */
namespace SMS.BO
{
   public class SMSFolder
    {



  


        public static string ResultImagePath = "~/App_Data/UploadImages/ResultDocument/";
        public static string LCImagePath = "~/App_Data/UploadImages/LeavingCertificate/";
        public static string StudentImagePath = "~/App_Data/UploadImages/student_photo/";


   
     

    }
}
