/*
 * Describes one menu entry: its id, category, required title and active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace SMS.BO
{
    public class MenuBO
    {
        public int MenuID { get; set; }

        public string MenuCategory { get; set; }

        [Required]
        public string MenuTitle { get; set; }

        [Required]      
        public bool IsActive { get; set; }
    }
}
