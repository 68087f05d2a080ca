/*
 * Holds a user group's fields for MVC model binding. Data annotations supply required-field
 * messages, and Remote makes client validation call the Home controller's Isunique action.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Web.Mvc;

namespace SMS.BO
{
    public class GroupBO
    {
        [Display(Name = "Id")]
        [Remote("Isunique", "Home", ErrorMessage = "Group Name already in use")]
        public int id { get; set; }

        public string ref_id { get; set; }

        [Required(ErrorMessage = "name is required.")]
        public string name { get; set; }

        [Required(ErrorMessage = "Please select Status")]
        public bool flag { get; set; }
        public string cdate { get; set; }
        public string udate { get; set; }
    }
}
