// Stand-in for the maker's migration server, which can't be had here: the calls that migrate_common
// makes (log/add, log/update, tableinformation/...), kept in memory, on 127.0.0.1 (port from the
// first argument, 8909 when none). It prints one line for each request it handles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace LogServer
{
    class Program
    {
        private static Dictionary<int, JObject> logs = new Dictionary<int, JObject>();
        private static Dictionary<string, string> comments = new Dictionary<string, string>();
        private static Dictionary<string, string> statuses = new Dictionary<string, string>();

        static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "8909";
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("migration server stand-in on 127.0.0.1:" + port);
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var call = request.HttpMethod + " " + request.Url.AbsolutePath;
                var answer = "";
                try
                {
                    answer = handle(call, body, request.QueryString["table"] + "\t" + request.QueryString["event"], request.QueryString["val"]);
                }
                catch (Exception ex)
                {
                    context.Response.StatusCode = ex is KeyNotFoundException ? 404 : 400;
                    answer = ex.Message;
                }
                Console.WriteLine(call + request.Url.Query + " " + body + " -> " + context.Response.StatusCode + " " + answer);
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string handle(string call, string body, string tableEvent, string val)
        {
            switch (call)
            {
                case "POST /log/add":
                    var record = JObject.Parse(body);
                    var id = logs.Count + 1;
                    record["id"] = id;
                    logs[id] = record;
                    return id.ToString();
                case "POST /log/update":
                    var updated = JObject.Parse(body);
                    var updatedId = (int)updated["id"];
                    if (!logs.ContainsKey(updatedId))
                    {
                        throw new KeyNotFoundException("no log " + updatedId);
                    }
                    logs[updatedId] = updated;
                    return "";
                case "PUT /tableinformation/comment/add":
                    var info = JObject.Parse(body);
                    comments[(string)info["tableName"]] = (string)info["comment"];
                    return "";
                case "GET /tableinformation/update/status":
                    statuses[tableEvent] = val;
                    return "";
                case "GET /tableinformation/get/status":
                    string status;
                    return statuses.TryGetValue(tableEvent, out status) ? status : "";
                default:
                    throw new KeyNotFoundException("no such call: " + call);
            }
        }
    }
}
