// Stand-in for the CTI server of the SMS form (a call-centre server, not to be had here). It speaks
// the form's library's protocol (stubs/WinForms/APSocketLib.cs: over TCP, an 8-digit length and the
// UTF-8 XML of a DataSet whose table TX_HR names the transaction) and answers two transactions:
//   CTI048  a member's contact book: the rows of its data file (ContactBook.xml, table Data) whose
//           MEM_NO is the request's QRY_COND/MEM_NO, as table Data; TX_STATUS 0, or 1 for an unknown member;
//   CTI049  a sent SMS: appends the request's QRY_COND row to the record file as one XML line; TX_STATUS 0.
// Other transactions get TX_STATUS 9.
//
// Usage: CtiServer <port> <contact book file> <record file>
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;

var book = new DataSet();
book.ReadXml(args[1]);
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("CTI server stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
    using var client = listener.AcceptTcpClient();
    try
    {
        var stream = client.GetStream();
        var request = new DataSet();
        request.ReadXml(new StringReader(Encoding.UTF8.GetString(Read(stream, int.Parse(Encoding.ASCII.GetString(Read(stream, 8)))))));
        var head = request.Tables["TX_HR"].Rows[0];
        var cond = request.Tables["QRY_COND"]?.Rows[0];
        string txId = head["TX_ID"].ToString();
        var answer = new DataSet(txId);
        var answerHead = answer.Tables.Add("TX_HR");
        foreach (var column in new[] { "TX_ID", "TX_SN", "TX_STATUS" })
            answerHead.Columns.Add(column);
        string status = "9";
        if (txId == "CTI048")
        {
            var rows = book.Tables["Data"].Select("MEM_NO='" + cond["MEM_NO"].ToString().Replace("'", "''") + "'");
            status = rows.Length > 0 ? "0" : "1";
            if (rows.Length > 0)
            {
                var data = rows.CopyToDataTable();
                data.TableName = "Data";
                data.Columns.Remove("MEM_NO");
                answer.Tables.Add(data);
            }
        }
        else if (txId == "CTI049")
        {
            var record = new StringWriter();
            using (var writer = System.Xml.XmlWriter.Create(record, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
                cond.Table.WriteXml(writer);
            File.AppendAllText(args[2], record + Environment.NewLine);
            status = "0";
        }
        answerHead.Rows.Add(txId, head["TX_SN"], status);
        Console.WriteLine(DateTime.Now.ToString("s") + " " + txId + " " + head["TX_SN"] + " -> " + status);
        byte[] body = Encoding.UTF8.GetBytes(answer.GetXml());
        stream.Write(Encoding.ASCII.GetBytes(body.Length.ToString("D8")));
        stream.Write(body);
    }
    catch (Exception ex)
    {
        Console.WriteLine("error: " + ex.Message);
    }
}

static byte[] Read(Stream stream, int length)
{
    var buffer = new byte[length];
    stream.ReadExactly(buffer);
    return buffer;
}
