/*
 * Holds one class record for the class forms: its ids, the chosen standard, name, status flag and
 * dates, plus the list of standards that a dropdown is built from.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;


namespace SMS.BO
{
   public class ClassBO
    {
       /// <summary>
       /// Client-side validation asks the Isunique action of the Home controller about this value.
       /// </summary>
       [Display(Name = "Id")]
       [Remote("Isunique", "Home", ErrorMessage = "User Name already in use")] 
       public int id { get; set; }

       public string ref_id { get; set; }

       [Required(ErrorMessage = "Please Select Standard")]
       public string standard_id { get; set; }

       [Required(ErrorMessage = "Name is required.")] 
       public string name { get; set; }

       [Required(ErrorMessage = "Please select Status")]
       public bool flag { get; set; } 
       public string cdate { get; set; }
       public string udate { get; set; }

       /// <summary>
       /// standardname supplies the dropdown options, and the user's pick comes back in
       /// SelectedFieldId.
       /// </summary>
       [Required(ErrorMessage = "Please Select Standard")] 
       public List<StandardBO> standardname { get; set; }

       [Required(ErrorMessage = "Please Select Standard")]
       public string SelectedFieldId { get; set; }

    }
}
