/*
 * Change-password form input: the current password, and a new password entered twice under the
 * same length and character rules as sign-in.
 */
using System.ComponentModel.DataAnnotations;

namespace SMS.BO
{
   public class LogoutBO
    {
        [Required(ErrorMessage = "Password is required.")]
        
        public string oldpassword { get; set; }

        [Display(Name = "New PassWord")]
        [Required(ErrorMessage = "Password is required.")]
        [StringLength(18, MinimumLength = 8)]
        [RegularExpression("^.*(?=.*[!@#$%^&*\\(\\)_\\-+=]).*$", ErrorMessage = "Invalid password format")]
        public string new_password { get; set; }

        /// <summary>
        /// Compare fails validation unless this equals new_password; for example Secret#123 against
        /// Secret#124 fails.
        /// </summary>
        [Display(Name = "Confirm New PassWord")]
        [Compare("new_password")]
        [Required(ErrorMessage = "Password is required.")]
        [StringLength(18, MinimumLength = 8)]
        [RegularExpression("^.*(?=.*[!@#$%^&*\\(\\)_\\-+=]).*$", ErrorMessage = "Invalid password format")]
        public string conf_new_password { get; set; }
    }
}
