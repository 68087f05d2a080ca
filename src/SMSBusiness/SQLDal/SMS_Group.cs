/*
 * Stores an operator's own SMS groups, owned through ITCode, and their members, whose key inside a
 * group is the mobile number. Group names are kept unique per owner by AddGroup and UpdateGroup.
 * Every member write, including each uploaded row, goes through AddorUpdateUserOfGroup, so the
 * mobile check and the per-group duplicate check apply to all of them. GroupID arrives as a string
 * and is parsed with int.Parse, which throws on text that is not a number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SMS.Common;
using SMS.DAL;

namespace SMSBusiness.SQLDal
{
	/// <summary>
	/// 操作员自己的短信组 (table SMS_Group) 及组员 (table SMS_GroupUser, 以手机号区分)
	/// </summary>
	public class SMS_Group
	{
		public static DataTable GetGroup(string ITCode)
		{
			return DbHelperSQL.Query("select GroupID,GroupName,IsValid from SMS_Group where ITCode=@ITCode order by GroupID",
				new SqlParameter("@ITCode", ITCode)).Tables[0];
		}

		/// <summary>
		/// 新增组, 返回组名; 组名重复时返回""
		/// </summary>
		public static string AddGroup(string GroupName, string ITCode)
		{
			// The name check is per owner, so two operators may each have a group with the same
			// name.
			if (Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_Group where ITCode=@ITCode and GroupName=@GroupName",
				new SqlParameter("@ITCode", ITCode), new SqlParameter("@GroupName", GroupName))) > 0)
				return "";
			DbHelperSQL.ExecuteSql("insert into SMS_Group(GroupName,IsValid,ITCode) values(@GroupName,1,@ITCode)",
				new SqlParameter("@GroupName", GroupName), new SqlParameter("@ITCode", ITCode));
			return GroupName;
		}

		/// <summary>
		/// 修改组名和是否有效; 与同一操作员的其他组重名时不修改
		/// </summary>
		public static bool UpdateGroup(string GroupName, string GroupID, int IsValid)
		{
			// The NOT EXISTS test skips the group itself, so saving a group under its current name
			// still updates; false means either there is no such GroupID or another group of the
			// same owner holds the name.
			return DbHelperSQL.ExecuteSql("update SMS_Group set GroupName=@GroupName,IsValid=@IsValid where GroupID=@GroupID and not exists " +
				"(select 1 from SMS_Group O where O.ITCode=SMS_Group.ITCode and O.GroupName=@GroupName and O.GroupID<>@GroupID)",
				new SqlParameter("@GroupName", GroupName), new SqlParameter("@IsValid", IsValid), new SqlParameter("@GroupID", int.Parse(GroupID))) > 0;
		}

		/// <summary>
		/// 删除组及其组员
		/// </summary>
		public static bool DeleteGroup(string GroupID)
		{
			// Members are deleted first, so none is left pointing at a removed group; the result
			// reports only whether the group row itself was deleted.
			DbHelperSQL.ExecuteSql("delete from SMS_GroupUser where GroupID=@GroupID", new SqlParameter("@GroupID", int.Parse(GroupID)));
			return DbHelperSQL.ExecuteSql("delete from SMS_Group where GroupID=@GroupID", new SqlParameter("@GroupID", int.Parse(GroupID))) > 0;
		}

		/// <summary>
		/// 操作员的组的组员, RowID为1起的序号, IsSelected供选择; Filter为"1"时只取开通的组员
		/// </summary>
		public static DataView GetUsersByGroupID(string GroupID, string Filter, string ITCode)
		{
			// Joining on the owner's ITCode makes a GroupID of another operator give an empty
			// table; only Filter "1" narrows the result to open members.
			DataTable dt = DbHelperSQL.Query("select U.GroupID,U.UserID,U.UserName,U.UserMobile,U.Position,U.IsOpen from SMS_GroupUser U " +
				"join SMS_Group G on G.GroupID=U.GroupID where U.GroupID=@GroupID and G.ITCode=@ITCode" + (Filter == "1" ? " and U.IsOpen=1" : "") +
				" order by U.UserMobile", new SqlParameter("@GroupID", int.Parse(GroupID)), new SqlParameter("@ITCode", ITCode)).Tables[0];
			dt.Columns.Add("RowID", typeof(int));
			dt.Columns.Add("IsSelected", typeof(bool));
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				// Numbers follow the mobile order, e.g. three rows get 1, 2, 3.
				dt.Rows[i]["RowID"] = i + 1;
				dt.Rows[i]["IsSelected"] = false;
			}
			return dt.DefaultView;
		}

		/// <summary>
		/// 新增组员, 或修改手机号为OldMobile的组员; 手机号须有效且在组内不重复
		/// </summary>
		public static bool AddorUpdateUserOfGroup(string GroupID, string Mobile, string OldMobile, string UserID, string UserName, string Position, int IsOpen, bool IsUpdate)
		{
			int gid = int.Parse(GroupID);
			if (!CommonClass.IsMobile(Mobile))
				return false;
			// The duplicate check is skipped only for an update that keeps its mobile; e.g.
			// changing a member to a number another member of the group already has returns false
			// before any write.
			if ((!IsUpdate || Mobile != OldMobile) && Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from SMS_GroupUser where GroupID=@GroupID and UserMobile=@UserMobile",
				new SqlParameter("@GroupID", gid), new SqlParameter("@UserMobile", Mobile))) > 0)
				return false;
			string sql = IsUpdate
				? "update SMS_GroupUser set UserMobile=@UserMobile,UserID=@UserID,UserName=@UserName,Position=@Position,IsOpen=@IsOpen where GroupID=@GroupID and UserMobile=@OldMobile"
				: "insert into SMS_GroupUser(GroupID,UserMobile,UserID,UserName,Position,IsOpen) values(@GroupID,@UserMobile,@UserID,@UserName,@Position,@IsOpen)";
			// An update finds its row by OldMobile, so an OldMobile not in the group changes
			// nothing and gives false.
			return DbHelperSQL.ExecuteSql(sql, new SqlParameter("@GroupID", gid), new SqlParameter("@UserMobile", Mobile), new SqlParameter("@OldMobile", OldMobile),
				new SqlParameter("@UserID", UserID), new SqlParameter("@UserName", UserName), new SqlParameter("@Position", Position),
				new SqlParameter("@IsOpen", IsOpen)) > 0;
		}

		public static bool DeleteUserOfGroup(string GroupID, string Mobile)
		{
			return DbHelperSQL.ExecuteSql("delete from SMS_GroupUser where GroupID=@GroupID and UserMobile=@UserMobile",
				new SqlParameter("@GroupID", int.Parse(GroupID)), new SqlParameter("@UserMobile", Mobile)) > 0;
		}

		/// <summary>
		/// 上传的组员: 模板(TempleteGU.xls)存为Unicode文本的内容, 每行"工号 姓名 手机 职位"以Tab分隔;
		/// 手机号无效或组内已有的行不加入. 有组员加入时返回true
		/// </summary>
		public static bool UpdateGroupUsersUpload(string GroupID, string Text, string UploadType)
		{
			int count = 0;
			// Splitting on both CR and LF with empty entries removed gives one entry per line,
			// even for CRLF text.
			foreach (string line in Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] f = line.Split('\t');
				// Fields are ID, name, mobile and an optional position; lines with fewer than
				// three fields are skipped, and each row is added as open (IsOpen 1).
				if (f.Length >= 3 && AddorUpdateUserOfGroup(GroupID, f[2].Trim(), f[2].Trim(), f[0].Trim(), f[1].Trim(), f.Length > 3 ? f[3].Trim() : "", 1, false))
					count++;
			}
			return count > 0;
		}
	}
}
