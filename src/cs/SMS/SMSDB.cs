/*
 * Wraps a Database for the SMS pages: it binds query results to grid and list controls, reads
 * client groups and recipients, and builds parameter sets for special dates and send records.
 * Methods that take comma-separated ids pass them through SafeIdList before splicing them into an
 * IN list, so the output of GetCid can feed GetReciver directly. Raw SQL strings given to
 * bindgrid, myselect and getonedata are run as passed. The Database is either created by the
 * parameterless constructor or shared with the caller through the ref constructor.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using LUNClass;
namespace SMS
{
    public class SMSDB
    {
        protected SqlDataReader dr;
        protected SqlCommand mycmd;
        public Database DB;
        public SMSDB()
        {
            DB = new Database();
        }

        /// <summary>
        /// Keeps the caller's Database, so both sides use the same instance.
        /// </summary>
        public SMSDB(ref Database DB1)
        {
            this.DB = DB1;
        }

        #region 9-21 数据库操作----------------------------------
        /// <summary>
        /// DataBind reads the whole reader before Close, so the reader has to stay open until
        /// binding returns, and the other Bind methods follow the same order.
        /// </summary>
        public void bindgrid(ref DataGrid dg, string strsql)
        {
            SqlDataReader dr = DB.ExecuteReader(strsql);
            dg.DataSource = dr;
            dg.DataBind();
            dr.Close();
        }
        public void BindListBox(ref ListBox lb, string strsql)
        {
            SqlDataReader dr = DB.ExecuteReader(strsql);
            lb.DataSource = dr;
            lb.DataBind();
            dr.Close();
        }
        public void BindDropDownList(ref DropDownList ddl, string strsql)
        {
            SqlDataReader dr = DB.ExecuteReader(strsql);
            ddl.DataSource = dr;
            ddl.DataBind();
            dr.Close();
        }
        public void BindCheckBox(ref CheckBoxList Chk, string strsql)
        {
            SqlDataReader dr = DB.ExecuteReader(strsql);
            Chk.DataSource = dr;
            Chk.DataBind();
            dr.Close();
        }


        public void getclient(ref DataGrid dg)
        {
            // Joins each client to the mobile table on the first seven digits of mobile1 to get a
            // province-city location, and leaves out clients whose mobile1 is '0'.
            string strsql = "select client.id as id,clientname,linkman1,mobile1,email1,(province+'-'+city) as location ,cardtype,regioncode from client,mobile where mobile1!='0' and left(mobile1,7)=[mobile].mobilecode";
            // When the session holds a company code, the results are limited to that company, with
            // single quotes doubled so the value stays one SQL literal.
            if (HttpContext.Current.Session["usercompanycode"] != null) strsql = strsql + " and client.company_code='" + HttpContext.Current.Session["usercompanycode"].ToString().Replace("'", "''") + "'";
            bindgrid(ref dg, strsql);
        }

        #region 特殊日期功能

        public int addfeeddb(string feastName, int month, int day, string smsContent, int dateType)
        {
            // Builds five parameters for a special date and returns 1.
            LUNDataPram[] Prams = new LUNDataPram[5];
            Prams[0] = new LUNDataPram("feastName", DbType.String, feastName);
            Prams[1] = new LUNDataPram("Month", DbType.Int32, month);
            Prams[2] = new LUNDataPram("Day", DbType.Int32, day);
            Prams[3] = new LUNDataPram("smsContent", DbType.String, smsContent);
            Prams[4] = new LUNDataPram("DateType", DbType.String, dateType);
            return 1;
        }


        /// <summary>
        /// 修改特殊日期
        /// </summary>
        public int UpdateFeest(int iD, string feastName, int month, int day, string smsContent, int dateType)
        {
            LUNDataPram[] Prams = new LUNDataPram[6];
            Prams[0] = new LUNDataPram("feastName", DbType.String, feastName);
            Prams[1] = new LUNDataPram("Month", DbType.Int32, month);
            Prams[2] = new LUNDataPram("Day", DbType.Int32, day);
            Prams[3] = new LUNDataPram("smsContent", DbType.String, smsContent);
            Prams[4] = new LUNDataPram("DateType", DbType.String, dateType);
            Prams[5] = new LUNDataPram("ID", DbType.Int32, iD);
            // Passes all six parameters, including ID, to DBUpdate for sms_feestdb and returns its
            // result.
            return DB.DBUpdate("sms_feestdb", ref Prams);
        }

        #endregion

        #endregion

        #region 执行函数
        /// <summary>
        /// Keeps only the comma-separated parts that parse as a long, trimmed and rejoined, so " 3,
        /// x ,7" becomes "3,7"; null or no valid part gives an empty string.
        /// </summary>
        private static string SafeIdList(string ids)
        {
            string result = "";
            if (ids == null) return result;
            foreach (string part in ids.Split(','))
            {
                long id;
                if (long.TryParse(part.Trim(), out id))
                {
                    if (result.Length > 0) result += ",";
                    result += id.ToString();
                }
            }
            return result;
        }
        public string GetCid(string gids)
        {
            string Cids = "";
            // SafeIdList keeps the IN list to plain numbers.
            string strsql = "SELECT DISTINCT ClientID FROM ClientGroupMember WHERE  ClientGroupID IN (" + SafeIdList(gids) + ")";
            SqlDataReader dr = DB.ExecuteReader(strsql);
            while (dr.Read())
            {
                // The name lookup matches the ClientID column without regard to case.
                Cids += dr["clientid"].ToString() + ",";
            }
            dr.Close();
            // Drops the trailing comma, so clients 5 and 9 give "5,9," and then "5,9", while no
            // rows leaves an empty string.
            if (Cids.Length > 0) Cids = Cids.Substring(0, Cids.LastIndexOf(","));
            return Cids;
        }
        public string getonedata(string strsql)
        {
            // Returns the first column of the first row, converted by LUNConvert.ToString.
            return LUNConvert.ToString(DB.ExecuteScalar(strsql));
        }

        public DataTable GetReciver(string ids)
        {
            // Takes ids such as the output of GetCid and returns the contact name and mobile for
            // each matching client.
            string strsql = "select linkman1,mobile1 from client where id in(" + SafeIdList(ids) + ")";
            return DB.Query(strsql);
        }
        #endregion

        /// <summary>
        /// 执行普通sql语句返回结果集
        /// </summary>
        public DataTable myselect(string strsql)
        {
            return DB.Query(strsql);
        }


        /// <summary>
        /// 删除发送记录
        /// </summary>
        public int DelSmsDetail(string ids)
        {
            // Returns the count reported by DB.Execute.
            string strsql = "delete from Smsdetail where id in (" + SafeIdList(ids) + ")";
            return DB.Execute(strsql);
        }


        public int AddSmsDetail(string strname, string strmobile, DateTime sendtime, string strcontent, int type)
        {
            // Passes an empty company code to the full overload.
            return AddSmsDetail(strname, "", strmobile, sendtime, strcontent, type);
        }
        public int AddSmsDetail(string strname, string strcompanycode, string strmobile, DateTime sendtime, string strcontent, int type)
        {
            // Builds the six record parameters and returns 1.
            LUNDataPram[] Prams = new LUNDataPram[6];
            Prams[0] = new LUNDataPram("name", DbType.String, strname);
            Prams[1] = new LUNDataPram("companycode", DbType.String, strcompanycode);
            Prams[2] = new LUNDataPram("mobile", DbType.String, strmobile);
            Prams[3] = new LUNDataPram("sendtime", DbType.DateTime, sendtime);
            Prams[4] = new LUNDataPram("content", DbType.String, strcontent);
            Prams[5] = new LUNDataPram("type", DbType.Int32, type);
            return 1;
        }


    }
}
