// Stand-in for the SMS gateway (ScoreApi.aspx, an outside server, not to be had here) that the SMS
// form posts to: /msc/ScoreApi.aspx?op=send&user=..&pwd=..&param=mobile=<numbers>type=<type>content=<text>.
// It sends nothing; it answers the code of the gateway's list that the request calls for:
//   111 for an op other than send, 101 for another account than its own (user and MD5 password given
//   at its start), 102 for no number or no content, 108 for more than 20 numbers, 104 for a number
//   that is not a mobile number, 105 for content over 70 characters, else 200 (sent).
// Each request and its code are written to standard output.
//
// Usage: SmsGateway <listen prefix> <user> <password MD5>, e.g. http://127.0.0.1:8092/ ...
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

var listener = new HttpListener();
listener.Prefixes.Add(args[0]);
listener.Start();
Console.WriteLine("SMS gateway stand-in listening on " + args[0]);
while (true)
{
    var context = listener.GetContext();
    context.Request.InputStream.CopyTo(Stream.Null);   // the form posts the fields again as its body
    string query = Uri.UnescapeDataString(context.Request.Url.Query.TrimStart('?'));
    string Field(string name) => Regex.Match(query, "(?:^|&)" + name + "=([^&]*)").Groups[1].Value;
    var param = Regex.Match(query, "&param=mobile=(.*)type=(.*?)content=(.*)$", RegexOptions.Singleline);
    string[] mobiles = param.Groups[1].Value.Split(',', StringSplitOptions.RemoveEmptyEntries);
    string content = param.Groups[3].Value;
    string code = !context.Request.Url.AbsolutePath.EndsWith("/ScoreApi.aspx", StringComparison.OrdinalIgnoreCase) || Field("op") != "send" ? "111"
        : Field("user") != args[1] || Field("pwd") != args[2] ? "101"
        : mobiles.Length == 0 || content.Trim() == "" ? "102"
        : mobiles.Length > 20 ? "108"
        : mobiles.Any(m => !Regex.IsMatch(m.Trim(), @"^1\d{10}$")) ? "104"
        : content.Length > 70 ? "105"
        : "200";
    Console.WriteLine(DateTime.Now.ToString("s") + " " + query + " -> " + code);
    byte[] body = Encoding.UTF8.GetBytes(code);
    context.Response.ContentType = "text/plain; charset=utf-8";
    context.Response.ContentLength64 = body.Length;
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}
