/*
 * Stores and lists menu entries through stored procedures on a per-instance connection.
 * AddNewMenuDetails inserts one menu, and GetAllMenuList returns all menu rows as MenuBO objects.
 * MenuPermissionModel also calls GetAllMenuList to give group GROUP1 the full menu list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using SMS.BO;

namespace SMS.Model
{
    public class MenuModel
    {
        SqlConnection con = ConnectionClass.Connection();

        public Boolean AddNewMenuDetails(MenuBO mb)
        {
            try
            {
                // A null category is stored as an empty string, so listings return "" for it. This
                // also changes the caller's MenuBO.
                if (mb.MenuCategory == null)
                {
                    mb.MenuCategory = "";
                }
                SqlCommand cmd = new SqlCommand("sp_insert_AddNewMenuDetails", con);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@MCat", mb.MenuCategory);
                cmd.Parameters.AddWithValue("@MTitle", mb.MenuTitle);
                cmd.Parameters.AddWithValue("@IsActive", mb.IsActive);
                con.Open();
                // Convert.ToBoolean makes any non-zero row count true, including -1, so only 0
                // gives false.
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
        /// Fill opens the connection and closes it again here, since the connection is closed when
        /// Fill starts.
        /// </summary>
        public  List<MenuBO> GetAllMenuList()
        {
            try
            {
                SqlDataAdapter adp = new SqlDataAdapter("sp_select_GetAllMenuList", con);
                adp.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
                System.Data.DataTable dt = new System.Data.DataTable();
                adp.Fill(dt);
                var allItems = new List<MenuBO>();
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    allItems.Add(new MenuBO
                    {
                        MenuID = Convert.ToInt32(dr["MenuID"]),
                        MenuTitle = Convert.ToString(dr["MenuTitle"]),
                        MenuCategory = Convert.ToString(dr["MenuCategory"]),
                        IsActive = Convert.ToBoolean(dr["IsActive"])
                    });
                }
                return allItems;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
