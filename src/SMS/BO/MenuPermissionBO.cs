/*
 * Links a user group to a menu with add, update, delete and list permission flags plus an active
 * flag. GroupList and MenuList feed the dropdowns, and GroupName and MenuTitle carry display text
 * beside GroupID (a string) and MenuID (an integer).
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SMS.BO
{
    public class MenuPermissionBO
    {
        public int MenuPersmissionID { get; set; }

        public string GroupID { get; set; }

        public int MenuID { get; set; }


        public bool AddPermission { get; set; }


        public bool UpdatePermission { get; set; }


        public bool DeletePermission { get; set; }

        public bool ListPermission { get; set; }

        public bool IsActive { get; set; }

        public List<GroupBO> GroupList { get; set; }

        public List<MenuBO> MenuList { get; set; }

        public string GroupName { get; set; } // to store Group name same as GroupId

        public string MenuTitle   { get; set; } //to store MenuTitle same as MenuId
    }
}
