// Stand-in for the company's SMS web services (outside code that cannot be had here), which
// SMS_TEST/TestSend calls through its proxies: SMSDispose.asmx and SMSReply.asmx, SOAP 1.1,
// document/literal, namespace http://tempuri.org/, each with
//   Receive(string xmldocstr) -> string   reads an SMS request: its <Mobile> elements (one number
//       each, or several separated by commas) and its <Content>; answers <Result> with Code 0 and
//       the numbers it takes, or Code 1 (no content) / Code 2 (no valid mobile number) and why;
//   ReturnResult(string strxml) -> bool   reads a send report: true when it names a valid mobile number.
// XML that does not parse is answered with a SOAP fault that carries the parser's message.
// Each call and its answer are written to standard output (run.sh keeps them in .run/smsservices.log).
// It does no more: no sending, no queue.
//
// Usage: SmsServices <listen prefix>, e.g. http://127.0.0.1:8091/
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace tempuri = "http://tempuri.org/";
string[] paths = { "/SMService/SMSDispose.asmx", "/SMService/SMSReply.asmx", "/SMS/SMSReply.asmx" };

var listener = new HttpListener();
listener.Prefixes.Add(args[0]);
listener.Start();
Console.WriteLine("SMS web services stand-in listening on " + args[0]);
while (true)
{
    var context = listener.GetContext();
    var response = context.Response;
    if (!paths.Contains(context.Request.Url.AbsolutePath, StringComparer.OrdinalIgnoreCase) || context.Request.HttpMethod != "POST")
    {
        response.StatusCode = 404;
        response.Close();
        continue;
    }
    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
    XElement answer;
    try
    {
        var call = XDocument.Parse(body).Root.Element(soap + "Body").Elements().First();
        string operation = call.Name.LocalName;
        string text = call.Elements().FirstOrDefault()?.Value ?? "";
        Console.WriteLine(DateTime.Now.ToString("s") + " " + context.Request.Url.AbsolutePath + " " + operation + ": " + text);
        var request = XDocument.Parse(text);
        var mobiles = request.Descendants().Where(e => e.Name.LocalName.Equals("Mobile", StringComparison.OrdinalIgnoreCase))
            .SelectMany(e => e.Value.Split(',')).Select(m => m.Trim()).Where(m => Regex.IsMatch(m, @"^1\d{10}$")).ToList();
        object result;
        if (operation == "ReturnResult")
            result = mobiles.Count > 0 ? "true" : "false";
        else if (operation == "Receive")
        {
            string content = request.Descendants().FirstOrDefault(e => e.Name.LocalName.Equals("Content", StringComparison.OrdinalIgnoreCase))?.Value ?? "";
            var reply = content.Trim() == "" ? new XElement("Result", new XElement("Code", 1), new XElement("Message", "短信内容为空"))
                : mobiles.Count == 0 ? new XElement("Result", new XElement("Code", 2), new XElement("Message", "没有有效的手机号"))
                : new XElement("Result", new XElement("Code", 0), new XElement("Count", mobiles.Count), new XElement("Mobiles", string.Join(",", mobiles)));
            result = reply.ToString(SaveOptions.DisableFormatting);
        }
        else
            throw new InvalidOperationException("Unknown operation " + operation);
        Console.WriteLine("  -> " + result);
        answer = new XElement(tempuri + (operation + "Response"), new XElement(tempuri + (operation + "Result"), result));
    }
    catch (Exception ex) when (ex is XmlException || ex is InvalidOperationException || ex is NullReferenceException)
    {
        Console.WriteLine("  -> fault: " + ex.Message);
        response.StatusCode = 500;
        answer = new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
    }
    var envelope = new XDocument(new XDeclaration("1.0", "utf-8", null),
        new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", answer)));
    byte[] bytes = Encoding.UTF8.GetBytes(envelope.Declaration + envelope.ToString(SaveOptions.DisableFormatting));
    response.ContentType = "text/xml; charset=utf-8";
    response.ContentLength64 = bytes.Length;
    response.OutputStream.Write(bytes);
    response.Close();
}
