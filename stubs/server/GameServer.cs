// Stand-in for the game's own servers, in one small HTTP program on 127.0.0.1: the server time
// (GetServerTimer), the coupon service, the billing server (ProductList, PurchaseVerification) and the
// five asset bundles, in the smallest form that does their work. Replies carry the fields that the
// game's callbacks read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StandInServer
{
    public sealed class GameServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Thread thread;
        readonly object gate = new object();

        // coupon service: users, codes checked by a user, codes used by a user
        int userCount;
        readonly HashSet<string> users = new HashSet<string>();
        readonly HashSet<(string, string)> checkedCodes = new HashSet<(string, string)>();
        readonly HashSet<(string, string)> usedCodes = new HashSet<(string, string)>();
        // billing: orders already verified
        readonly HashSet<string> verifiedOrders = new HashSet<string>();

        // the server machine's clock, as far as it is set off this machine's
        TimeSpan clockOffset;

        public int Port { get; }
        public string Url { get { return "http://127.0.0.1:" + Port; } }

        public GameServer(int port = 0)
        {
            Port = port == 0 ? FreePort() : port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "stand-in server" };
            thread.Start();
        }

        /// <summary>Sets the server machine's clock to this time; it runs on from there.</summary>
        public void SetClock(DateTime now) { clockOffset = now - DateTime.Now; }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context); }
                catch (Exception ex)
                {
                    // A reply that Dispose or the client cut off is dropped, not left to end the process.
                    try { Reply(context, 500, "text/plain", ex.Message); }
                    catch (Exception) { }
                }
            }
        }

        void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            Dictionary<string, string> form = ReadForm(context.Request);
            lock (gate)
            {
                if (path.EndsWith("/GetServerTimer"))
                    Json(context, new { Item = new[] { new { msgcode = "10000", msg = "success", servertime = (DateTime.Now + clockOffset).ToString("yyyy-MM-dd HH:mm:ss") } } });
                else if (path.EndsWith("/excuteGenerateUser.ctv"))
                    Json(context, GenerateUser());
                else if (path.EndsWith("/excuteChkCoupon.ctv"))
                    Json(context, CheckCoupon(Field(form, "userId"), Field(form, "couponNum")));
                else if (path.EndsWith("/excuteUseCoupon.ctv"))
                    Json(context, UseCoupon(Field(form, "userId"), Field(form, "couponNum"), false));
                else if (path.EndsWith("/excuteUseCouponConf.ctv"))
                    Json(context, UseCoupon(Field(form, "userId"), Field(form, "couponNum"), true));
                else if (path.EndsWith("/ProductList"))
                    Json(context, new { Item = new[] { new { msgcode = "10000", msg = "success", productlist = ServerData.Products } } });
                else if (path.EndsWith("/PurchaseVerification"))
                    Json(context, Verify(Field(form, "json")));
                else if (path.EndsWith(".unity3d") && ServerData.Bundles.TryGetValue(Path.GetFileNameWithoutExtension(path), out string[] assets))
                    Reply(context, 200, "application/octet-stream", string.Join("\n", assets));
                else
                    Reply(context, 404, "text/plain", "not found");
            }
        }

        object GenerateUser()
        {
            userCount++;
            string id = "U" + userCount.ToString("D6");
            users.Add(id);
            return new { code = "Y", desc = id };
        }

        /// <summary>NUC for a valid code this user has not used; else a code that names the message.</summary>
        object CheckCoupon(string user, string code)
        {
            if (!users.Contains(user)) return new { code = "COUPON_NO_USER", desc = "unknown user" };
            if (!ServerData.CouponCodes.Contains(code)) return new { code = "COUPON_NOT_FOUND", desc = "unknown code" };
            if (usedCodes.Contains((user, code))) return new { code = "COUPON_USED", desc = "already used" };
            checkedCodes.Add((user, code));
            return new { code = "NUC", desc = "usable" };
        }

        /// <summary>Y for a code this user has checked; the confirmation marks it used.</summary>
        object UseCoupon(string user, string code, bool confirm)
        {
            if (!checkedCodes.Contains((user, code)) || usedCodes.Contains((user, code))) return new { code = "N", desc = "not checked" };
            if (confirm)
            {
                usedCodes.Add((user, code));
                checkedCodes.Remove((user, code));
            }
            return new { code = "Y", desc = "ok" };
        }

        /// <summary>Accepts a purchase that names a listed product and an order not verified yet.</summary>
        object Verify(string purchaseJson)
        {
            string orderId = null, productId = null;
            try
            {
                using JsonDocument doc = JsonDocument.Parse(purchaseJson ?? string.Empty);
                if (doc.RootElement.TryGetProperty("orderId", out JsonElement o)) orderId = o.GetString();
                if (doc.RootElement.TryGetProperty("productId", out JsonElement p)) productId = p.GetString();
            }
            catch (JsonException) { }
            bool listed = ServerData.Products.Any(x => x.product_id == productId);
            if (orderId == null || !listed || !verifiedOrders.Add(orderId))
                return new { Item = new[] { new { msgcode = "20000", msg = "verification failed" } } };
            return new { Item = new[] { new { msgcode = "10000", msg = "success" } } };
        }

        static string Field(Dictionary<string, string> form, string name) { return form.TryGetValue(name, out string v) ? v : null; }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            if (!request.HasEntityBody) return form;
            using StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8);
            foreach (string pair in reader.ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                string key = WebUtility.UrlDecode(kv[0]);
                if (!form.ContainsKey(key)) form[key] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
            }
            return form;
        }

        static void Json(HttpListenerContext context, object body) { Reply(context, 200, "application/json", JsonSerializer.Serialize(body)); }

        static void Reply(HttpListenerContext context, int status, string type, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
