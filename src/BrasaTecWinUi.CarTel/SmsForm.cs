/*
 * A docked window that sends text messages through an HTTP gateway and can load a member's address
 * book from a server. On load, a non-empty pHeadPar[5] triggers SetCTI048. It builds a CTI048
 * request as XML, enqueues it on APSocketLib.APQueue and starts timerGetData to poll for the reply
 * by transaction serial. Clicking Send checks the phone list and text, calls sendSMS/SendMsg, then
 * enqueues a CTI049 history record carrying the gateway code and restarts the same timer. _TX_ID
 * and _TX_SN are overwritten by each request, so the timer only follows the most recent one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Net;
using LogLib;
using WeifenLuo.WinFormsUI.Docking;

namespace Sms
{
    public partial class frmSms : DockContent
    {
        /// <summary>
        /// Header values from par[0]. Indices 0 to 5 go into GetAPHeadDt, and 0 and 3 into GetTxSN.
        /// Index 5 also becomes SIMTEL_NO and decides whether the address book is queried on load.
        /// </summary>
        string[] pHeadPar = null;//报文抬头参数
        /// <summary>
        /// Body values from par[1]. Indices 0 to 5 fill the CTI049 record, and index 2 is also the
        /// MEM_NO condition of CTI048.
        /// </summary>
        string[] pBodyPar = null;//报文内容参数
        /// <summary>
        /// Shared values from par[2]. Only index 0 is read: it is parsed as the reply timeout.
        /// </summary>
        string[] pPubPar = null;//公共参数
        /// <summary>
        /// Transaction ID of the last enqueued request; timerGetData_Tick picks its branch from it,
        /// and an unmatched value such as the initial "" makes a tick do nothing.
        /// </summary>
        private string _TX_ID = "";
        /// <summary>
        /// Serial of the last request, used to fetch its reply and to remove that reply's queue
        /// row.
        /// </summary>
        private string _TX_SN = "";

        /// <summary>
        /// Remaining wait, reset from pPubPar[0] by each send and reduced by timerGetData.Interval
        /// (10 in the designer) per tick. For example, 3000 allows about 300 ticks before the poll
        /// stops.
        /// </summary>
        private int _TimeOutS = 0;
        APSocketLib.PublicMethodLib objPMLib = new APSocketLib.PublicMethodLib();

        /// <summary>
        /// 构造函数
        /// </summary>
        public frmSms(Object[] par)
        {
            InitializeComponent();
            // par needs at least three elements, each a string[]. Otherwise the index or cast
            // throws here, before the form is shown.
            pHeadPar = (string[])par[0];//报文抬头参数
            pBodyPar = (string[])par[1];//报文内容参数
            pPubPar = (string[])par[2];//公共参数
        }

        /// <summary>
        /// 窗口初始化数据
        /// </summary>
        private void frmSms_Load(object sender, EventArgs e)
        {
            // The address-book buttons stay disabled until setCTI048 receives at least one row.
            SetStatus(false);
            if (pHeadPar[5].ToString().Length > 0)
            {
                //查询会员通讯录
                SetCTI048();
            }
        }

        #region 查询会员通讯录
        /// <summary>
        /// Not the same method as setCTI048 (lower-case s): this one sends the query, that one
        /// fills the grid from the reply.
        /// </summary>
        private void SetCTI048()//发送到服务端
        {
            try
            {
                // A non-numeric pPubPar[0] makes int.Parse throw; the catch below logs it and
                // nothing is enqueued.
                _TimeOutS = int.Parse(pPubPar[0].ToString());

                string strTxID = "";
                string strTxSn = "";
                DataTable dt1 = null;

                strTxID = "CTI048";
                _TX_ID = strTxID;
                // Sequence number from Paramet.xml under key TXSN_SEQ, combined with pHeadPar[0]
                // and pHeadPar[3] into the serial that later identifies the reply.
                int iSqe = objPMLib.getTxSn_Seq("Paramet.xml", "TXSN_SEQ");
                strTxSn = objPMLib.GetTxSN(pHeadPar[0], pHeadPar[3], iSqe);
                _TX_SN = strTxSn;
                //取公共文件头
                dt1 = objPMLib.GetAPHeadDt(strTxID, strTxSn, "2", "2",
                                                 pHeadPar[0], pHeadPar[1], pHeadPar[2], pHeadPar[3], pHeadPar[4], pHeadPar[5]);

                //取公共变长数据
                DataTable dt2 = new DataTable("DATASIZE");
                // Paging table with one row of empty strings, sent as the second table of the
                // message.
                dt2.Columns.Add("PAGESIZE", typeof(string));
                dt2.Columns.Add("DATAADDR", typeof(string));
                dt2.Columns.Add("ALLDATA", typeof(string));
                DataRow dr2 = dt2.NewRow();
                dr2["PAGESIZE"] = "";
                dr2["DATAADDR"] = "";
                dr2["ALLDATA"] = "";
                dt2.Rows.Add(dr2);

                // Query condition: the SIM number from the header and the member number from the
                // body.
                DataTable dt3 = new DataTable("QRY_COND");
                dt3.Columns.Add("SIMTEL_NO", typeof(string));
                dt3.Columns.Add("MEM_NO", typeof(string));
                DataRow dr3 = dt3.NewRow();
                dr3["SIMTEL_NO"] = pHeadPar[5];
                dr3["MEM_NO"] = pBodyPar[2];
                dt3.Rows.Add(dr3);

                // The DataSet name becomes the XML root element, and GetXml writes the tables in
                // the order added: header, DATASIZE, QRY_COND.
                DataSet ds = new DataSet("CTI048");
                ds.Tables.Add(objPMLib.UpdateDataTable(dt1));
                ds.Tables.Add(objPMLib.UpdateDataTable(dt2));
                ds.Tables.Add(objPMLib.UpdateDataTable(dt3));
                string strXml = ds.GetXml();
                // Polling and the wait cursor start only when Enqueue returns true; on false the
                // form just stays idle.
                if (APSocketLib.APQueue.Enqueue(strXml))
                {
                    //保存发送的报文信息
                    timerGetData.Enabled = true;
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the user sees no message and the timer is not started.
                WriteLog.ErrorLog(ex);
            }
        }
        #endregion

        #region 发送短信
        private void btnSend_Click(object sender, EventArgs e)
        {
            // Full-width commas are turned into ASCII commas so both separators split the list
            // below.
            string num = txtPhone.Text.Trim().Replace("，",",");//接收号码
            string strContent = txtMessage.Text.Trim();//内容
            if (num.Trim() == "")
            {
                MessageBox.Show("请输入电话号码!", "D_Partner信息服务平台", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                txtPhone.Focus();
                return;
            }
            else
            {
                if (num.Trim().Length > 0)
                {
                    // Every comma-separated item must pass IsInt and have at least 11 characters.
                    // For example, "13912345678,139" is rejected because "139" is too short.
                    if (HasInvalidPhoneNumber(num.ToString().Trim()))
                    {
                        MessageBox.Show("你输入的手机号码格式不正确!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtPhone.Select();
                        txtPhone.Focus();
                        return;
                    }
                }
                // Counts items after splitting. For example, 21 numbers give 21 items and are
                // rejected before anything reaches the gateway.
                string[] str = num.Split(',');
                if (str.Length > 20)
                {
                    MessageBox.Show("手机号码不能超过20个!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtPhone.Select();
                    txtPhone.Focus();
                    return;
                }
                if (strContent.Trim() == "")
                {
                    MessageBox.Show("请输入短信内容!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    txtMessage.Focus();
                    return;
                }
                //发送短信平台
                string[] strValue = sendSMS(num, strContent);
                //发送CTI049到服务端保存数据
                if (SendCTI049XML(strValue[2], num))
                {
                    //获取
                    timerGetData.Enabled = true;
                    // _TX_ID is now CTI049, so the restarted timer follows the history reply
                    // rather than the address-book query.
                    timerGetData.Start();
                }
                try
                {
                    // strValue[0] is "0" for success, "1" when strValue[1] holds a specific
                    // message, and "Exception" or anything else falls to the generic failure box.
                    switch (strValue[0])
                    {
                        case "0":
                            MessageBox.Show("发送成功!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                        case "1":
                            MessageBox.Show(strValue[1].ToString());
                            break;
                        default:
                            MessageBox.Show("发送失败!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    WriteLog.ErrorLog("btnSend_Click:" + ex.Message);
                }
                // Cleared only after SendCTI049XML, because that method reads txtMessage.Text into
                // MESSAGE_CONTENT.
                txtPhone.Text = "";
                txtMessage.Text = "";
            }
        }

        /// <returns> true false</returns>
        public bool HasInvalidPhoneNumber(string phones)
        {
            // True means at least one item is invalid.
            bool strReturn = false;
            string str = phones.Replace("，", ",");
            string[] _phones = str.Split(',');
            try
            {
                // A non-numeric item ends the loop at once. A short item sets the flag but keeps
                // looping, which gives the same result.
                foreach (var item in _phones)
                {
                    if (!IsInt(item.Trim()))
                    {
                        strReturn = true;
                        break;
                    }
                    // Only a minimum length is checked. A leading "+" accepted by IsInt counts
                    // toward the 11 characters.
                    if (item.Trim().Length < 11)
                    {
                        strReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the flag keeps whatever value it had reached, and that value is
                // returned.
                WriteLog.ErrorLog(ex);
            }
            return strReturn;
        }

        /// <summary>
        /// word是否为数字
        /// </summary>
        /// <param name="word">待验证的相，字符</param>
        /// <returns>true 是数字 false 非数字</returns>
        public static bool IsInt(string word)
        {
            // Matches an optional "+", then a "1", then any digits. So "13912345678" and "+1"
            // match, while "23912345678" and "" do not.
            bool isMatch = System.Text.RegularExpressions.Regex.IsMatch(word, "^\\+?[1][0-9]*$");
            return isMatch;
        }

        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="Send_Tel">发送短信号</param>
        /// <param name="CONTENT">发送短信内容</param>
        public string[] sendSMS(string Send_Tel, string CONTENT)
        {
            // Result slots: [0] status, [1] message for the user, [2] gateway code stored later as
            // OP_CODE. In the exception path [2] is never assigned and stays null.
            string[] strValue = new string[3];
            try
            {
                //21345通道
                string optionStr = "send";
                string userName = "YOUR_SMS_USER";
                string pwdStr = "YOUR_SMS_PASSWORD_MD5";

                string tel = Send_Tel;
                string content = CONTENT;
                // tel is the whole comma-joined list, so the length test applies to the list and
                // not to each number.
                if (tel.Equals("") || content.Equals("") || tel.Length < 11)
                {
                    strValue[0] = "1";
                    strValue[1] = "资料检查不合理<电话为空值或内容为空值或电话长度不足>";
                    strValue[2] = "";
                }
                else
                {
                    // The raw response body is compared exactly. Any extra whitespace or text
                    // around the code falls to the default case.
                    string result = SendMsg(optionStr, userName, pwdStr, tel, content);
                    switch (result)
                    {
                        // "200" is the only code treated as success.
                        case "200":
                            strValue[0] = "0";
                            strValue[1] = "";
                            strValue[2] = "200";
                            break;
                        case "101":
                            strValue[0] = "1";
                            strValue[1] = "用户或密码错误";
                            strValue[2] = "101";
                            break;
                        case "102":
                            strValue[0] = "1";
                            strValue[1] = "号码内容空";
                            strValue[2] = "102";
                            break;
                        case "103":
                            strValue[0] = "1";
                            strValue[1] = "账号注销";
                            strValue[2] = "103";
                            break;
                        case "104":
                            strValue[0] = "1";
                            strValue[1] = "非法字符";
                            strValue[2] = "104";
                            break;
                        case "105":
                            strValue[0] = "1";
                            strValue[1] = "内容过长";
                            strValue[2] = "105";
                            break;
                        case "106":
                            strValue[0] = "1";
                            strValue[1] = "剩余短信不足";
                            strValue[2] = "106";
                            break;
                        case "107":
                            strValue[0] = "1";
                            strValue[1] = "发送速度过快";
                            strValue[2] = "107";
                            break;
                        case "108":
                            strValue[0] = "1";
                            strValue[1] = "号码数超过20个";
                            strValue[2] = "108";
                            break;
                        case "109":
                            strValue[0] = "1";
                            strValue[1] = "暂定发送";
                            strValue[2] = "109";
                            break;
                        case "111":
                            strValue[0] = "1";
                            strValue[1] = "出错,请与业务员联系";
                            strValue[2] = "111";
                            break;
                        // Also covers "", which SendMsg returns when the request failed; the raw
                        // result is kept in slot [2].
                        default:
                            //网关无应答或应答不在列表中: 未发送
                            strValue[0] = "1";
                            strValue[1] = "发送失败!";
                            strValue[2] = result;
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // This status is neither "0" nor "1", so btnSend_Click shows the generic failure
                // box.
                strValue[0] = "Exception";//Exception
                strValue[1] = e.Message;
                WriteLog.ErrorLog("sendSMS:" + e.Message);
            }
            return strValue;
        }
        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="optionStr">option值为send</param>
        /// <param name="userName">分配的user登陆用户名</param>
        /// <param name="pwdStr">分配的密码 MD5加密 32位小写</param>
        /// <param name="telStr">接收号码 mobile 注意用英文逗号间隔</param>
        /// <param name="strContent">发送的短信内容</param>
        public string SendMsg(string optionStr, string userName, string pwdStr, string telStr, string strContent)
        {
            // Stays "" if anything below throws, so callers get an empty string rather than an
            // exception.
            string result = "";
            try
            {
                // The same parameters go both in the query string and in the POST body. The base
                // address comes from the ScoreApi app setting; if it is missing, the address
                // starts with "?op=" and WebRequest.Create throws, giving "".
                string urlstr = System.Configuration.ConfigurationManager.AppSettings["ScoreApi"] + "?op=" + optionStr + "&user=" + userName + "&pwd=" + pwdStr + "&param=mobile=" + telStr + "type=Acontent=" + strContent;
                string postData = "op=" + optionStr + "&user=" + userName + "&pwd=" + pwdStr + "&param=mobile=" + telStr + "type=Acontent=" + strContent;
                System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                byte[] data = encoding.GetBytes(postData);
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(urlstr);
                myRequest.Method = "POST";
                myRequest.ContentType = "Content-type: application/x-www-form-urlencoded;charset=utf-8\r\n";
                // ContentLength has to equal the bytes written to the request stream, so it is set
                // from data before the stream is opened.
                myRequest.ContentLength = data.Length;
                System.IO.Stream requestStream = myRequest.GetRequestStream();
                requestStream.Write(data, 0, data.Length);
                requestStream.Close();
                // A non-success HTTP status makes GetResponse throw WebException, which lands in
                // the catch and returns "".
                HttpWebResponse myResponse = (HttpWebResponse)myRequest.GetResponse();
                System.IO.StreamReader responseReader = new System.IO.StreamReader(myResponse.GetResponseStream(), System.Text.Encoding.UTF8);
                result = responseReader.ReadToEnd();
                myResponse.Close();
            }
            catch (Exception e)
            {
                WriteLog.ErrorLog("SendMsg:" + e.Message);
            }
            return result;
        }


        #endregion

        #region 发送CTI049短信发送历史表
        /// <summary>
        /// 发送CTI049短信发送历史表
        /// </summary>
        /// <param name="Send_Tel">发送手机号码</param>
        private bool SendCTI049XML(string OP_CODE, string Send_Tel)//发送到服务端
        {
            // Returns true only when the history XML was enqueued; btnSend_Click starts polling
            // only then.
            bool isOk = false;
            try
            {
                // Resets the shared countdown, so a CTI049 send also cancels whatever time an
                // unfinished CTI048 wait had left.
                _TimeOutS = int.Parse(pPubPar[0].ToString());

                string strTxID = "";
                string strTxSn = "";
                DataTable dt1 = null;

                strTxID = "CTI049";
                _TX_ID = strTxID;
                // A new serial is taken for every history record, replacing the one the timer was
                // following.
                int iSqe = objPMLib.getTxSn_Seq("Paramet.xml", "TXSN_SEQ");
                strTxSn = objPMLib.GetTxSN(pHeadPar[0], pHeadPar[3], iSqe);
                _TX_SN = strTxSn;
                //取公共文件头
                dt1 = objPMLib.GetAPHeadDt(strTxID, strTxSn, "2", "1",
                                                 pHeadPar[0], pHeadPar[1], pHeadPar[2], pHeadPar[3], pHeadPar[4], pHeadPar[5]);

                // In this request the table named QRY_COND carries the record to store, with
                // exactly one row.
                DataTable dt2 = new DataTable("QRY_COND");
                dt2.Columns.Add("JOB_NO", typeof(string));
                dt2.Columns.Add("WO_NO", typeof(string));
                dt2.Columns.Add("SERVICESFUN_NO", typeof(string));
                dt2.Columns.Add("PROCESSTYPE", typeof(string));
                dt2.Columns.Add("MOBILE_NO", typeof(string));
                dt2.Columns.Add("OP_CODE", typeof(string));
                dt2.Columns.Add("MESSAGE_CONTENT", typeof(string));
                dt2.Columns.Add("ESTIM_SENDTIME", typeof(string));
                dt2.Columns.Add("REAL_SENDTIME", typeof(string));
                dt2.Columns.Add("MEM_NO", typeof(string));
                dt2.Columns.Add("VEH_NO", typeof(string));
                dt2.Columns.Add("VEH_LICNO", typeof(string));
                dt2.Columns.Add("IVE_NO", typeof(string));

                // OP_CODE is the gateway code from sendSMS; MOBILE_NO is the whole comma-joined
                // list, not one number.
                DataRow dr2 = null;
                dr2 = dt2.NewRow();
                dr2["JOB_NO"] = pBodyPar[0];
                dr2["WO_NO"] = "";
                dr2["SERVICESFUN_NO"] = pBodyPar[1];
                dr2["PROCESSTYPE"] = "0";
                dr2["MOBILE_NO"] = Send_Tel;
                dr2["OP_CODE"] = OP_CODE;
                dr2["MESSAGE_CONTENT"] = txtMessage.Text.ToString();
                // Both send times come from separate DateTime.Now calls in yyyy/MM/dd HH:mm:ss
                // form, so they can differ if a second passes between the calls.
                dr2["ESTIM_SENDTIME"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                dr2["REAL_SENDTIME"] = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                dr2["MEM_NO"] = pBodyPar[2];
                dr2["VEH_NO"] = pBodyPar[3];
                dr2["VEH_LICNO"] = pBodyPar[4];
                dr2["IVE_NO"] = pBodyPar[5];
                dt2.Rows.Add(dr2);

                // Unlike CTI048, the DataSet is unnamed and the tables are merged without
                // UpdateDataTable. Merge with MissingSchemaAction.Add copies each table's schema
                // and rows into ds.
                DataSet ds = new DataSet();
                ds.Merge(dt1, false, MissingSchemaAction.Add);
                ds.Merge(dt2, false, MissingSchemaAction.Add);
                string strXml = "";
                strXml = ds.GetXml();
                if (APSocketLib.APQueue.Enqueue(strXml))
                {
                    //保存发送的报文信息
                    isOk = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a bad pPubPar[0] or a short pBodyPar, is logged and
                // reported as false.
                WriteLog.ErrorLog(ex);
                isOk = false;
            }
            return isOk;
        }
        #endregion

        #region 定时获取查询结果
        /// <summary>
        /// Each tick reads the reply stored for _TX_SN, turns it into a DataSet and checks its TXID
        /// against the request being tracked.
        /// </summary>
        private void timerGetData_Tick(object sender, EventArgs e)
        {
            try
            {
                string strXml = "";
                DataSet ds = new DataSet("useDS");
                string strTXID = "";
                // An unknown _TX_ID matches no case, so the tick returns with the timer still
                // running.
                switch (_TX_ID)
                {
                    case "CTI048":
                        // Timer Interval is in milliseconds, so the countdown drops by 10 per
                        // tick.
                        _TimeOutS -= timerGetData.Interval;//获取间隔时间ms
                        strXml = APSocketLib.Program._distrClass.getteleText(_TX_SN);
                        ds = APSocketLib.Program._xmlClass.XmlSerializerDataSet(strXml);
                        strTXID = APSocketLib.Program._xmlClass.getTeleTextCode(ds, APSocketLib.xmlClass.teleHRType.TXID);
                        // A reply carrying the same TXID ends the wait. The timer is disabled
                        // first so a later tick cannot handle the same reply again.
                        if (strTXID == "CTI048")
                        {
                            //结束查询
                            timerGetData.Enabled = false;

                            DataTable dt1 = null;
                            // The grid is filled only when TX_STATUS is "0". A missing "Data"
                            // table leaves dt1 null, and then no rows are added.
                            if (ds.Tables["TX_HR"].Rows[0]["TX_STATUS"].ToString() == "0")
                            {
                                //XML转DataSet
                                if (ds.Tables["Data"] != null) dt1 = ds.Tables["Data"].Copy();

                                // Loads any rows into the grid and enables the address-book
                                // buttons.
                                setCTI048(dt1);
                            }

                            //查询结束,删除队列中的信息
                            APSocketLib.Program._distrClass.reMoveRow(APSocketLib.Program._distrClass.getSelectRow(_TX_SN));
                            // The wait cursor set in SetCTI048 is cleared only on this
                            // matching-reply path.
                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                        }
                        else if (strTXID == "ACK099")
                        {
                            // An ACK099 reply only removes its queue row; the timer keeps polling
                            // until the real reply or the timeout.
                            APSocketLib.Program._distrClass.reMoveRow(APSocketLib.Program._distrClass.getSelectRow(_TX_SN));
                        }
                        //设定循环时间，超时退出查询
                        if (_TimeOutS <= 0)//时间到了
                        {
                            //结束查询
                            timerGetData.Enabled = false;
                            // Passing null adds no rows, so on timeout the grid and buttons stay
                            // as they were.
                            setCTI048(null);
                        }
                        // The timeout check runs on every tick of this branch, including the tick
                        // that already handled a reply.
                        break;
                    case "CTI049":
                        _TimeOutS -= timerGetData.Interval;//获取间隔时间ms
                        strXml = APSocketLib.Program._distrClass.getteleText(_TX_SN);
                        ds = APSocketLib.Program._xmlClass.XmlSerializerDataSet(strXml);
                        strTXID = APSocketLib.Program._xmlClass.getTeleTextCode(ds, APSocketLib.xmlClass.teleHRType.TXID);
                        if (strTXID == "CTI049")
                        {
                            //结束查询
                            timerGetData.Enabled = false;

                            if (ds.Tables["TX_HR"].Rows[0]["TX_STATUS"].ToString() == "0")
                            {
                            }

                            //查询结束,删除队列中的信息
                            APSocketLib.Program._distrClass.reMoveRow(APSocketLib.Program._distrClass.getSelectRow(_TX_SN));
                            // The cursor is reset here as well, though only SetCTI048 set the wait
                            // cursor.
                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                        }
                        else if (strTXID == "ACK099")
                        {
                            // Same acknowledgement handling as CTI048: the row is dropped and
                            // polling goes on.
                            APSocketLib.Program._distrClass.reMoveRow(APSocketLib.Program._distrClass.getSelectRow(_TX_SN));
                        }

                        //设定循环时间，超时退出查询
                        if (_TimeOutS <= 0)//时间到了
                        {
                            //结束查询
                            timerGetData.Enabled = false;
                        }
                        // On CTI049 timeout polling simply stops; nothing is reported to the user.
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteLog.ErrorLog(ex);
            }
        }
        #endregion

        #region 返回查询的数据填充到WINFORM中
        /// <summary>
        /// Appends rows without clearing the grid first, so a second call adds to the rows already
        /// shown.
        /// </summary>
        private void setCTI048(DataTable dt1)
        {
            try
            {
                if (dt1 != null)
                {
                    if (dt1.Rows.Count > 0)
                    {                        
                        // Buttons are enabled only when the reply has at least one row.
                        SetStatus(true);
                        DataGridViewRow dgvR = null;
                        
                            foreach (DataRow dtR in dt1.Rows)
                            {
                                dgvR = new DataGridViewRow();
                                // Eleven cells in grid column order: two checkboxes, then nine
                                // text columns as declared in the designer.
                                dgvR.Cells.AddRange(new DataGridViewCheckBoxCell(),
                                    new DataGridViewCheckBoxCell(),
                                    new DataGridViewTextBoxCell(), new DataGridViewTextBoxCell(), 
                                    new DataGridViewTextBoxCell(), new DataGridViewTextBoxCell(), 
                                    new DataGridViewTextBoxCell(), new DataGridViewTextBoxCell(), 
                                    new DataGridViewTextBoxCell(), new DataGridViewTextBoxCell(), 
                                    new DataGridViewTextBoxCell());
                                // Checkboxes start as bool false, which lets btnToLeftAll cast
                                // them to bool. cbook_tel1/cbook_tel2 land in grid columns
                                // tel1/tel2, and cbook_mobtel1/2 in phone1/phone2. A missing
                                // column name throws; rows already added stay.
                                dgvR.SetValues(false,false,dtR["cbook_cname"], 
                                     dtR["cbook_ename"],
                                     setSex(dtR["cbook_title"].ToString()),
                                     dtR["cbook_tel1"], dtR["cbook_tel2"], dtR["cbook_mobtel1"],
                                     dtR["cbook_mobtel2"], dtR["cbook_email1"], dtR["cbook_addr"]);
                                dgvInfo.Rows.Add(dgvR);
                            }
                       
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.ErrorLog(ex);
            }
        }
        /// <summary>
        /// "1" gives 先生, any other non-empty value such as "2" gives 女士, and "" stays "".
        /// </summary>
        private string setSex(string value)
        {
            string strReturn = "";
            if (value!="")
	        {
		         if (value.Equals("1"))
                {
                    strReturn = "先生";
                }
                else
                {
                    strReturn = "女士";
                }
	        }
            return strReturn;
        }
        #endregion

        /// <summary>
        /// 检索到会员数据后，按钮状态设置
        /// </summary>
        public void SetStatus(bool isOk)
        {
            // Only the address-book buttons change here; Send is always enabled.
            btnToLeftAll.Enabled = isOk;
            btnTel1.Enabled = isOk;
            btnTel2.Enabled = isOk;
            btnTel1Cancel.Enabled = isOk;
            btnTel2Cancel.Enabled = isOk;
        }

        /// <summary>
        /// Ticks the first checkbox column on every grid row.
        /// </summary>
        private void btnTel1_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvInfo.Rows.Count > 0)
                {
                    for (int i = 0; i < dgvInfo.Rows.Count; i++)
                    {
                        dgvInfo.Rows[i].Cells[0].Value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Ticks the second checkbox column on every grid row.
        /// </summary>
        private void btnTel2_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgvInfo.Rows.Count > 0)
                {
                    for (int i = 0; i < dgvInfo.Rows.Count; i++)
                    {
                        dgvInfo.Rows[i].Cells[1].Value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.ErrorLog(ex);
            }
        }
        /// <summary>
        /// Builds a comma list from the ticked rows and puts it in the phone box, replacing what
        /// was there.
        /// </summary>
        private void btnToLeftAll_Click(object sender, EventArgs e)
        {
            try
            {
                string strTel = String.Empty;
                if (dgvInfo.Rows.Count > 0)
                {
                    for (int i = 0; i < dgvInfo.Rows.Count; i++)
                    {
                        // First pass adds tel1 of each row ticked in column 0; the second pass
                        // adds tel2 of rows ticked in column 1. With rows A and B ticked first and
                        // A ticked second, the result is "A1,B1,A2". Duplicates are kept.
                        if ((bool)dgvInfo.Rows[i].Cells[0].Value==true)
                        {
                            //判断为空串时不加逗号, 不为空串加逗号
                            strTel += (String.IsNullOrEmpty(strTel) ? "" : ",") + dgvInfo.Rows[i].Cells["tel1"].Value;                            
                        }
                    }
                    for (int i = 0; i < dgvInfo.Rows.Count; i++)
                    {
                        if ((bool)dgvInfo.Rows[i].Cells[1].Value == true)
                        {
                            strTel += (String.IsNullOrEmpty(strTel) ? "" : ",") + dgvInfo.Rows[i].Cells["tel2"].Value;   
                        }
                    }
                    if (strTel.Trim().Length > 0)
                    {
                        string[] str = strTel.Split(',');
                        // More than 20 numbers leaves txtPhone unchanged; this is the same limit
                        // btnSend_Click checks.
                        if (str.Length > 20)
                        {
                            MessageBox.Show("手机号码不能超过20个!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            txtPhone.Text = strTel;
                        }
                    }
                    else
                    {
                        MessageBox.Show("请选择手机号码!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show("没有数据可以移动!", "D_Partner信息服务平台", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                WriteLog.ErrorLog(ex);
            }
        }

        /// <summary>
        /// Unticks the first checkbox column on every row.
        /// </summary>
        private void btnTel1Cancel_Click(object sender, EventArgs e)
        {
            if (dgvInfo.Rows.Count > 0)
            {
                for (int i = 0; i < dgvInfo.Rows.Count; i++)
                {
                    dgvInfo.Rows[i].Cells[0].Value = false;
                }
            }
        }

        /// <summary>
        /// Unticks the second checkbox column on every row.
        /// </summary>
        private void btnTel2Cancel_Click(object sender, EventArgs e)
        {
            if (dgvInfo.Rows.Count > 0)
            {
                for (int i = 0; i < dgvInfo.Rows.Count; i++)
                {
                    dgvInfo.Rows[i].Cells[1].Value = false;
                }
            }
        }
    }
}
