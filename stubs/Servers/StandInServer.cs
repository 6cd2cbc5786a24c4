// Stand-in for the servers the scripts call over WWW: the operator billing API (HamrahAval), the subscription server (Alraren.url) and the timezone service (WorldTime), on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    public static class StandInServer
    {
        private const string TimeZoneHost = "api.timezonedb.com";

        // Billing answers unpaid unless a test sets this.
        public static bool Paid;
        // The time the timezone service answers, in UTC: the machine's clock unless a test sets this.
        public static DateTime? UtcNow;
        // The code most recently "sent" to a phone by a subscribe or purchase request.
        public static string LastCode { get; private set; }
        public static string BaseUrl { get; private set; }

        private class Pending
        {
            public string Code;
            public string OptId;
            public string Sku;
            public bool Confirmed;
        }

        private static readonly object _lock = new object();
        private static readonly Dictionary<string, Pending> _subscribeCodes = new Dictionary<string, Pending>();
        private static readonly Dictionary<string, Pending> _purchases = new Dictionary<string, Pending>();
        private static readonly HashSet<string> _subscribed = new HashSet<string>();
        private static readonly Random _random = new Random();
        private static HttpListener _listener;
        private static int _nextOptId = 1000;

        public static string Start()
        {
            if (_listener != null)
                return BaseUrl;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = "http://127.0.0.1:" + port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl + "/");
            _listener.Start();
            var listener = _listener;
            var thread = new Thread(() => Serve(listener)) { IsBackground = true, Name = "StandInServer" };
            thread.Start();
            return BaseUrl;
        }

        public static void Stop()
        {
            if (_listener == null)
                return;
            _listener.Close();
            _listener = null;
            BaseUrl = null;
            lock (_lock)
            {
                Paid = false;
                UtcNow = null;
                LastCode = null;
                _subscribeCodes.Clear();
                _purchases.Clear();
                _subscribed.Clear();
            }
        }

        // Points the timezone host (WorldTime's) at this server; the billing and subscription URLs are set to BaseUrl itself.
        public static void RegisterHosts()
        {
            UnityEngine.WWW.HostMap[TimeZoneHost] = BaseUrl;
        }

        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                string body;
                lock (_lock)
                    body = Answer(context.Request.RawUrl, ref status);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                try
                {
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // Stopped (listener closed) while answering.
                    return;
                }
            }
        }

        private static string Answer(string rawUrl, ref int status)
        {
            int q = rawUrl.IndexOf('?');
            string path = Uri.UnescapeDataString(q < 0 ? rawUrl : rawUrl.Substring(0, q));
            string rawQuery = q < 0 ? string.Empty : rawUrl.Substring(q + 1);
            string query = Uri.UnescapeDataString(rawQuery);
            var args = new Dictionary<string, string>();
            foreach (string pair in rawQuery.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }

            if (path.EndsWith("/get-time-zone"))
                return TimeZone(args);
            if (path.Contains("irancell.php"))
                return "{\"status\": \"unsubscribed\"}";
            int v3 = path.IndexOf("/v3/");
            if (v3 >= 0)
            {
                string[] parts = path.Substring(v3 + 4).Split('/');
                if (parts[0] == "sub" && parts.Length == 4)
                    return SendSubscribeCode(parts[3]);
                if (parts[0] == "status" && parts.Length == 4)
                    return SubscribedReply(_subscribed.Contains(parts[3]));
                if (parts[0] == "unsub" && parts.Length == 4)
                {
                    _subscribed.Remove(parts[3]);
                    _subscribeCodes.Remove(parts[3]);
                    return SubscribedReply(false);
                }
                if (parts[0] == "confirm" && parts.Length == 5)
                    return ConfirmSubscribe(parts[3], parts[4], args.ContainsKey("opt_id") ? args["opt_id"] : string.Empty);
                if (parts[0] == "confirm" && parts.Length == 4)
                    return ConfirmPurchase(parts[2], parts[3], OptIdOf(query));
            }
            string action = args.ContainsKey("action") ? args["action"] : string.Empty;
            string phone = args.ContainsKey("phone") ? args["phone"] : string.Empty;
            if (action == "purchase" && args.ContainsKey("sku"))
                return RequestPurchase(phone, args["sku"]);
            if (action == "consume")
                return Consume(phone, args.ContainsKey("id") ? OptIdOf(args["id"]) : string.Empty);
            status = 404;
            return "404 Page Not Found";
        }

        // Real service's JSON: the time in the zone asked for (the system's zone data); timestamp is that local time in
        // Unix seconds, as the service gives it.
        private static string TimeZone(Dictionary<string, string> args)
        {
            TimeZoneInfo info;
            // Only zone is read here; the real time zone service refuses a request that lacks a
            // valid API key.
            if (!args.ContainsKey("zone") || !TimeZoneInfo.TryFindSystemTimeZoneById(args["zone"], out info))
                return "{\"status\":\"FAILED\",\"message\":\"Record not found.\"}";
            DateTime now = TimeZoneInfo.ConvertTimeFromUtc(UtcNow ?? DateTime.UtcNow, info);
            return "{\"status\":\"OK\",\"message\":\"\",\"zoneName\":\"" + args["zone"].Replace("/", "\\/") + "\",\"timestamp\":"
                + new DateTimeOffset(now, TimeSpan.Zero).ToUnixTimeSeconds() + ",\"formatted\":\"" + now.ToString("yyyy-MM-dd HH:mm:ss") + "\"}";
        }

        // The code goes to the phone by SMS: here it is printed as the SMS reads.
        private static Pending NewCode(string phone)
        {
            var pending = new Pending { Code = _random.Next(1000, 10000).ToString(), OptId = (_nextOptId++).ToString() };
            LastCode = pending.Code;
            Console.WriteLine("SMS to " + phone + ": " + pending.Code);
            return pending;
        }

        private static string SendSubscribeCode(string phone)
        {
            Pending pending = NewCode(phone);
            _subscribeCodes[phone] = pending;
            return "{\"OptId\": \"" + pending.OptId + "\", \"Status\": 200}";
        }

        private static string SubscribedReply(bool subscribed)
        {
            return "{\"Status\": 200, \"Subscribed\": \"" + (subscribed ? "True" : "False") + "\"}";
        }

        private static string ConfirmSubscribe(string phone, string code, string optId)
        {
            Pending pending;
            if (!_subscribeCodes.TryGetValue(phone, out pending) || pending.Code != code || pending.OptId != optId)
                return "{\"Status\": 500, \"Message\": \"wrong code\"}";
            _subscribeCodes.Remove(phone);
            if (Paid)
                _subscribed.Add(phone);
            return SubscribedReply(Paid);
        }

        // The purchase confirm sends the opt id as whatever follows the last quote or '=' of its query.
        private static string OptIdOf(string text)
        {
            return text.Substring(text.LastIndexOfAny(new[] { '"', '=' }) + 1).Trim();
        }

        private static string RequestPurchase(string phone, string sku)
        {
            Pending pending = NewCode(phone);
            pending.Sku = sku;
            _purchases[phone] = pending;
            return "{\"OptId\": \"" + pending.OptId + "\", \"sku\": \"" + sku + "\", \"status\": \"sent\"}";
        }

        // A right code is "waiting" (the charge follows at consume); a wrong one asks to "retry". The reply keeps the
        // purchase reply's OptId field (a field follows it), since the next confirm reads the opt id from this reply.
        private static string ConfirmPurchase(string phone, string code, string optId)
        {
            Pending pending;
            bool right = _purchases.TryGetValue(phone, out pending) && pending.OptId == optId && pending.Code == code;
            if (right)
                pending.Confirmed = true;
            return "{\"status\": \"" + (right ? "waiting" : "retry") + "\", \"OptId\": \"" + optId + "\", \"phone\": \"" + phone + "\"}";
        }

        private static string Consume(string phone, string optId)
        {
            Pending pending;
            bool consumed = _purchases.TryGetValue(phone, out pending) && pending.OptId == optId && pending.Confirmed && Paid;
            if (pending != null && pending.OptId == optId)
                _purchases.Remove(phone);
            return "{\"OptId\": \"" + optId + "\", \"status\": \"" + (consumed ? "consumed" : "failed") + "\"}";
        }
    }
}
