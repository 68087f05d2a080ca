/*
 * Backs the create-user form: a group chosen from a dropdown, a username checked for uniqueness
 * remotely, a password and an email. Each field has annotation-driven validation messages.
 */
using System.Collections.Generic;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Web.Mvc;

namespace SMS.BO
{
    public class UserBO
    {
        [Display(Name = "Id")]
        public int id { get; set; }

        public string ref_id { get; set; }

        [Required(ErrorMessage = "Please Select Group")]
        public string group_id { get; set; }

        [Required(ErrorMessage = "UserName is required.")]
        [Remote("Isunique", "Home", ErrorMessage = "User Name already in use")]
        public string new_username { get; set; }

        /// <summary>
        /// The password must be 8 to 18 characters long and contain at least one of
        /// !@#$%^&amp;*()_-+=. For example, abcdefgh fails the pattern, while abcdefg! passes both
        /// rules.
        /// </summary>
        [Required(ErrorMessage = "Password is required.")]
        [StringLength(18, MinimumLength = 8)]
        [RegularExpression(@"^.*(?=.*[!@#$%^&*\(\)_\-+=]).*$", ErrorMessage = "Invalid password format")]
        public string new_password { get; set; }
       

       [DataType(DataType.EmailAddress)]
       [Required(ErrorMessage = "Email is required.")]
        public string email { get; set; }

        [Required(ErrorMessage = "Please select Status")]
        public bool flag { get; set; }
       
        public string cdate { get; set; }
        public string udate { get; set; }

        
        //Group Pulldown name,Id
        [Required(ErrorMessage = "Please Select Group")]
        public List<GroupBO> groupname { get; set; }

        /// <summary>
        /// groupname supplies the dropdown options, and this field receives the chosen group when
        /// the form posts.
        /// </summary>
        [Required(ErrorMessage = "Please Select Group")]
        public string selectedfieldid { get; set; }
    }
}
