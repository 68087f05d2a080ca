/*
 * Manages which user groups may use which menus and with which rights (add, update, delete, list),
 * backed by tbl_MenuPermission. Reads go through stored procedures and are copied onto
 * MenuPermissionBO, and CheckPermission answers a single menu-and-group question.
 * SetPermissionForAllMenus flips the active flag of several permission rows at once.
 * GetPermittedMenus and GetPermittedMenusCategory give GROUP1 every menu from MenuModel and give
 * other groups only what the permission procedures return. All methods share the instance's one
 * connection, either opening it around each command or leaving that to the data adapter's Fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class MenuPermissionModel
    {
        SqlConnection con = ConnectionClass.Connection();

        /// <summary>
        /// Runs the given SQL text as it stands, with the default text command type. Returns true
        /// for any row count other than 0.
        /// </summary>
        public bool AddMenuPermissions(string Query)
        {
            try
            {
                SqlCommand cmd = new SqlCommand(Query, con);
                con.Open();
                Boolean insert = Convert.ToBoolean(cmd.ExecuteNonQuery());
                con.Close();
                return insert;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists every permission row, each carrying the group's name column and the menu title.
        /// MPID is turned into a string before Convert.ToInt32, so a non-numeric value throws
        /// FormatException.
        /// </summary>
        public List<MenuPermissionBO> GetAllPermission()
        {
            try
            {
                List<MenuPermissionBO> menuPermissionsBO = new List<MenuPermissionBO>();
                SqlDataAdapter adp = new SqlDataAdapter("sp_select_GetAllPermission", con);
                adp.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                System.Data.DataTable dt = new System.Data.DataTable();
                adp.Fill(dt);
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    menuPermissionsBO.Add(new MenuPermissionBO
                    {
                        MenuPersmissionID = Convert.ToInt32(dr["MPID"].ToString()),
                        GroupID = dr["GroupID"].ToString(),
                        AddPermission = Convert.ToBoolean(dr["AddP"]),
                        UpdatePermission = Convert.ToBoolean(dr["UpdateP"]),
                        DeletePermission = Convert.ToBoolean(dr["DeleteP"]),
                        ListPermission = Convert.ToBoolean(dr["ListP"]),
                        IsActive = Convert.ToBoolean(dr["IsActive"]),
                        GroupName = dr["name"].ToString(),
                        MenuTitle = dr["MenuTitle"].ToString(),
                        MenuID = Convert.ToInt32(dr["MenuID"])
                    });
                }
                return menuPermissionsBO;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Converts the procedure's scalar to a bool: no row gives null, which becomes false; 0
        /// gives false; any other number gives true.
        /// </summary>
        public bool CheckPermission(int MenuID,string GroupID)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("CheckPermission", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@MID", MenuID);
                cmd.Parameters.AddWithValue("@GID", GroupID);
                con.Open();
                bool result = Convert.ToBoolean(cmd.ExecuteScalar());
                con.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one MenuPermissionBO for the id. With no row, its fields keep their defaults. If
        /// several rows come back, each overwrites the previous one, so the last row wins.
        /// </summary>
        public MenuPermissionBO GetPermissionDetails(int PermissionId)
        {
            try
            {
                List<MenuPermissionBO> menuPermissionsBO = new List<MenuPermissionBO>();
                SqlDataAdapter adp = new SqlDataAdapter("sp_select_PermissionDetails", con);
                adp.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                adp.SelectCommand.Parameters.AddWithValue("@PID", PermissionId);
                System.Data.DataTable dt = new System.Data.DataTable();
                adp.Fill(dt);
                MenuPermissionBO obj = new MenuPermissionBO();
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    obj.MenuPersmissionID = Convert.ToInt32(dr["MPID"].ToString());
                    obj.GroupID = dr["GroupID"].ToString();
                    obj.AddPermission = Convert.ToBoolean(dr["AddP"]);
                    obj.UpdatePermission = Convert.ToBoolean(dr["UpdateP"]);
                    obj.DeletePermission = Convert.ToBoolean(dr["DeleteP"]);
                    obj.ListPermission = Convert.ToBoolean(dr["ListP"]);
                    obj.IsActive = Convert.ToBoolean(dr["IsActive"]);
                    obj.GroupName = dr["name"].ToString();
                    obj.MenuTitle = dr["MenuTitle"].ToString();
                    obj.MenuID = Convert.ToInt32(dr["MenuID"]);
                }
                return obj;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends every field of mb for its MPID, so a field left at its default is written as that
        /// default. Returns true for any non-zero row count.
        /// </summary>
        public bool UpdatePermission(MenuPermissionBO mb)
        {
            try
            {
                SqlCommand cmd = new SqlCommand("sp_update_UpdatePermission", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@MPID", mb.MenuPersmissionID);
                cmd.Parameters.AddWithValue("@GID",mb.GroupID);
                cmd.Parameters.AddWithValue("@MID", mb.MenuID);
                cmd.Parameters.AddWithValue("@A", mb.AddPermission);
                cmd.Parameters.AddWithValue("@U", mb.UpdatePermission);
                cmd.Parameters.AddWithValue("@D", mb.DeletePermission);
                cmd.Parameters.AddWithValue("@L", mb.ListPermission);
                cmd.Parameters.AddWithValue("@IsActive", mb.IsActive);
                con.Open();
                bool result = Convert.ToBoolean(cmd.ExecuteNonQuery());
                con.Close();
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool SetPermissionForAllMenus(string Menus)
        {
            bool result = false;
            try
            {
                // Items are trimmed but not checked otherwise, so the empty item from a doubled
                // comma still becomes a parameter.
                string[] AllMenus = Menus.Split(',');
                SqlCommand selectCmd = new SqlCommand();
                selectCmd.Connection = con;
                List<string> paramNames = new List<string>();
                for (int k = 0; k < AllMenus.Length; k++)
                {
                    string paramName = "@MPID" + k;
                    paramNames.Add(paramName);
                    selectCmd.Parameters.AddWithValue(paramName, AllMenus[k].Trim());
                }
                // Only the generated parameter names go into the SQL text; the list values travel
                // as parameters, one per item.
                selectCmd.CommandText = "select MPID, IsActive from tbl_MenuPermission where MPID in (" + string.Join(",", paramNames) + ")";
                SqlDataAdapter adp = new SqlDataAdapter(selectCmd);
                DataTable dt = new DataTable();
                adp.Fill(dt);
                // All rows are read before any update. An id listed twice comes back as a single
                // row, so it is flipped once.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    SqlCommand cmd = new SqlCommand("update tbl_MenuPermission set IsActive = @IsActive where MPID=@MPID", con);
                    // The new state is the opposite of the value read in the select, not a fixed
                    // value.
                    cmd.Parameters.AddWithValue("@IsActive", !Convert.ToBoolean(dt.Rows[j]["IsActive"]));
                    cmd.Parameters.AddWithValue("@MPID", dt.Rows[j]["MPID"]);
                    con.Open();
                    result = Convert.ToBoolean(cmd.ExecuteNonQuery());
                    con.Close();
                }
                // Holds only the outcome of the last update, and stays false when no listed id
                // exists; earlier outcomes are not combined.
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// GROUP1 gets every menu title from MenuModel.GetAllMenuList without a permission lookup,
        /// and other groups get the titles the procedure returns for their id. The comparison is
        /// exact and case-sensitive, so "group1" takes the lookup path.
        /// </summary>
        public List<string> GetPermittedMenus(string GroupID)
        {
            try
            {
                List<string> list = new List<string>();
                if ((GroupID) != "GROUP1")
                {
                    SqlDataAdapter adp = new SqlDataAdapter("sp_select_GetPermittedMenus", con);
                    adp.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    adp.SelectCommand.Parameters.AddWithValue("@GID", GroupID);
                    System.Data.DataTable dt = new System.Data.DataTable();
                    adp.Fill(dt);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        list.Add(dt.Rows[i]["MenuTitle"].ToString());
                    }
                }
                else
                {
                    MenuModel m = new MenuModel();
                    var li = m.GetAllMenuList();
                    for (int i = 0; i < li.Count; i++)
                    {
                        list.Add(li[i].MenuTitle);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Splits on the group the same way as GetPermittedMenus but collects categories. The list
        /// keeps one entry per row, so repeated categories appear again, and so do the empty
        /// categories stored for null.
        /// </summary>
        public List<string> GetPermittedMenusCategory(string GroupID)
        {
            try
            {
                List<string> list = new List<string>();
                if ((GroupID) != "GROUP1")
                {
                    SqlDataAdapter adp = new SqlDataAdapter("sp_select_GetPermittedMenusCategory", con);
                    adp.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    adp.SelectCommand.Parameters.AddWithValue("@GID", GroupID);
                    System.Data.DataTable dt = new System.Data.DataTable();
                    adp.Fill(dt);
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        list.Add(dt.Rows[i]["MenuCategory"].ToString());
                    }
                }
                else
                {
                    MenuModel m = new MenuModel();
                    var li = m.GetAllMenuList();
                    for (int i = 0; i < li.Count; i++)
                    {
                        list.Add(li[i].MenuCategory);
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
