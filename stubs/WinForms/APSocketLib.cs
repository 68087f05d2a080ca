// Stand-in for APSocketLib (the CTI client library, not to be had here): the members the SMS form
// calls. A request ("报文") is a DataSet's XML whose table TX_HR names the transaction (TX_ID) and
// its serial number (TX_SN). APQueue sends each queued request to the CTI server (setting CTIServer,
// host:port) over TCP, each message an 8-digit length and the UTF-8 XML; the answer, kept by its
// TX_SN, is what the form polls for with Program._distrClass.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace APSocketLib
{
    public class PublicMethodLib
    {
        /// <summary>
        /// The next value of the counter named key in the XML file (beside the program), which it keeps.
        /// </summary>
        public int getTxSn_Seq(string file, string key)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);
            lock (typeof(PublicMethodLib))
            {
                XmlDocument doc = new XmlDocument();
                if (File.Exists(path))
                    doc.Load(path);
                else
                    doc.AppendChild(doc.CreateElement("Paramet"));
                XmlNode node = doc.DocumentElement.SelectSingleNode(key) ?? doc.DocumentElement.AppendChild(doc.CreateElement(key));
                int seq = (node.InnerText == "" ? 0 : int.Parse(node.InnerText)) + 1;
                node.InnerText = seq.ToString();
                doc.Save(path);
                return seq;
            }
        }

        /// <summary>
        /// A transaction's serial number: organisation, terminal, date and sequence.
        /// </summary>
        public string GetTxSN(string org, string terminal, int seq)
        {
            return org + terminal + DateTime.Now.ToString("yyyyMMdd") + seq.ToString("D6");
        }

        /// <summary>
        /// The request's head (table TX_HR): the transaction, its serial number, kind and mode, and the
        /// head parameters (the last one the SIM phone number).
        /// </summary>
        public DataTable GetAPHeadDt(string txId, string txSn, string txKind, string txMode, string org, string user, string station, string terminal, string agent, string simTel)
        {
            DataTable dt = new DataTable("TX_HR");
            foreach (string column in new[] { "TX_ID", "TX_SN", "TX_KIND", "TX_MODE", "ORG_NO", "USER_NO", "STATION_NO", "TERMINAL_NO", "AGENT_NO", "SIMTEL_NO", "TX_STATUS" })
                dt.Columns.Add(column, typeof(string));
            dt.Rows.Add(txId, txSn, txKind, txMode, org, user, station, terminal, agent, simTel, "");
            return dt;
        }

        /// <summary>
        /// The table with its empty values written as "" (so that each column stands in the XML).
        /// </summary>
        public DataTable UpdateDataTable(DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
                foreach (DataColumn column in dt.Columns)
                    if (dr.IsNull(column) && column.DataType == typeof(string))
                        dr[column] = "";
            return dt;
        }
    }

    public static class APQueue
    {
        /// <summary>
        /// Queues a request for the CTI server; its answer comes to Program._distrClass.
        /// </summary>
        public static bool Enqueue(string xml)
        {
            return ThreadPool.QueueUserWorkItem(delegate { Send(xml); });
        }

        static void Send(string xml)
        {
            try
            {
                string[] server = (ConfigurationManager.AppSettings["CTIServer"] ?? "127.0.0.1:9100").Split(':');
                using (TcpClient client = new TcpClient(server[0], int.Parse(server[1])))
                {
                    NetworkStream stream = client.GetStream();
                    byte[] body = Encoding.UTF8.GetBytes(xml);
                    byte[] head = Encoding.ASCII.GetBytes(body.Length.ToString("D8"));
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                    string answer = Encoding.UTF8.GetString(Read(stream, int.Parse(Encoding.ASCII.GetString(Read(stream, 8)))));
                    Program._distrClass.Add(answer);
                }
            }
            catch (Exception ex)
            {
                LogLib.WriteLog.ErrorLog("APQueue: " + ex.Message);
            }
        }

        static byte[] Read(Stream stream, int length)
        {
            byte[] buffer = new byte[length];
            for (int read = 0; read < length; )
            {
                int n = stream.Read(buffer, read, length - read);
                if (n == 0)
                    throw new IOException("The CTI server closed the connection.");
                read += n;
            }
            return buffer;
        }
    }

    public static class Program
    {
        public static distrClass _distrClass = new distrClass();
        public static xmlClass _xmlClass = new xmlClass();
    }

    /// <summary>
    /// The answers received, by serial number.
    /// </summary>
    public class distrClass
    {
        readonly DataTable answers = new DataTable("ANSWER");

        public distrClass()
        {
            answers.Columns.Add("TX_SN", typeof(string));
            answers.Columns.Add("XML", typeof(string));
        }

        internal void Add(string xml)
        {
            string txSn = Program._xmlClass.getTeleTextCode(Program._xmlClass.XmlSerializerDataSet(xml), xmlClass.teleHRType.TXSN);
            lock (answers)
                answers.Rows.Add(txSn, xml);
        }

        public DataRow getSelectRow(string txSn)
        {
            lock (answers)
            {
                DataRow[] rows = answers.Select("TX_SN='" + txSn.Replace("'", "''") + "'");
                return rows.Length == 0 ? null : rows[0];
            }
        }

        /// <summary>
        /// The answer to the request with this serial number, "" while there is none.
        /// </summary>
        public string getteleText(string txSn)
        {
            DataRow row = getSelectRow(txSn);
            return row == null ? "" : row["XML"].ToString();
        }

        public void reMoveRow(DataRow row)
        {
            lock (answers)
                if (row != null && row.RowState != DataRowState.Detached)
                    answers.Rows.Remove(row);
        }
    }

    public class xmlClass
    {
        public enum teleHRType
        {
            TXID,
            TXSN
        }

        public DataSet XmlSerializerDataSet(string xml)
        {
            DataSet ds = new DataSet();
            if (xml != "")
                ds.ReadXml(new StringReader(xml));
            return ds;
        }

        /// <summary>
        /// A field of the answer's head (TX_HR), "" when it has none.
        /// </summary>
        public string getTeleTextCode(DataSet ds, teleHRType type)
        {
            string column = type == teleHRType.TXID ? "TX_ID" : "TX_SN";
            DataTable head = ds.Tables["TX_HR"];
            return head == null || head.Rows.Count == 0 || !head.Columns.Contains(column) ? "" : head.Rows[0][column].ToString();
        }
    }
}
