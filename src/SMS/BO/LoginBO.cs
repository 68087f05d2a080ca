/*
 * Sign-in form input: a required username and a password that must meet length and character
 * rules.
 */
using System.ComponentModel.DataAnnotations;

namespace SMS.BO
{
   public class LoginBO
    {
       [Required(ErrorMessage = "Please enter Username")] 
       public string username { get; set; }
       
       /// <summary>
       /// The password needs 8 to 18 characters and at least one of ! @ # $ % ^ &amp; * ( ) _ - +
       /// =, so abcdefgh fails and abcdefg! passes.
       /// </summary>
       [Required(ErrorMessage = "Please Enter your PassWord")]
       [StringLength(18, MinimumLength = 8)]       
       [RegularExpression("^.*(?=.*[!@#$%^&*\\(\\)_\\-+=]).*$", ErrorMessage = "Invalid password format")]
       public string password { get; set; }

        
       
    }
}
