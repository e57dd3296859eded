// Stand-in for the notice service that the notifier (002) asks: HttpListener on 127.0.0.1.
// Usage: NoticeServer.exe <port> <notices.json>
// A GET without Authorization or deviceCode headers gets 401; else the notices of the file whose
// status and type match those headers, paged by curPage and pageSize, as
// {"code":200,"msg":"SUCCESS","data":{"list":[...],"total":<matches before paging>}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace NoticeServer
{
    internal static class Program
    {
        static void Main(string[] args)
        {
            var json = new JavaScriptSerializer();
            var notices = json.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(args[1]));
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("listening on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                var context = listener.GetContext();
                var headers = context.Request.Headers;
                Console.WriteLine(context.Request.Url.AbsolutePath + string.Concat(
                    new[] { "Authorization", "deviceCode", "curPage", "pageSize", "status", "type" }.Select(h => " " + h + "=" + headers[h])));
                Console.Out.Flush();
                var response = context.Response;
                if (string.IsNullOrEmpty(headers["Authorization"]) || string.IsNullOrEmpty(headers["deviceCode"]))
                {
                    response.StatusCode = 401;
                    response.Close();
                    continue;
                }
                var matches = notices.Where(n => Convert.ToString(n["status"]) == headers["status"] && Convert.ToString(n["type"]) == headers["type"]).ToList();
                int.TryParse(headers["curPage"], out int curPage);
                int.TryParse(headers["pageSize"], out int pageSize);
                var page = matches.Skip((Math.Max(curPage, 1) - 1) * pageSize).Take(pageSize).ToList();
                var body = Encoding.UTF8.GetBytes(json.Serialize(new
                {
                    code = 200,
                    msg = "SUCCESS",
                    data = new { list = page, total = matches.Count }
                }));
                response.ContentType = "application/json; charset=utf-8";
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
        }
    }
}
