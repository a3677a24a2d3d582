// Stand-in for the game's server and the login site's token check (no live servers here): a loopback HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public sealed class GameServer : IDisposable
    {
        public sealed class Member
        {
            public long UserId;
            public string Nickname;
            public int LoginType;
            public int ChangeAccountCnt;
            public int Coupon;
            public Dictionary<int, string> Links = new Dictionary<int, string>();
            public JObject Settings = new JObject();
        }

        public sealed class SettingSave
        {
            public long UserId;
            public string NightPushTime;
            public JObject Settings;
        }

        public sealed class Leave
        {
            public long UserId;
            public int AccountType;
            public string AccountId;
        }

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, string> siteTokens = new Dictionary<string, string>();
        readonly HashSet<string> expiredTokens = new HashSet<string>();
        long nextUserId = 100001;

        public readonly List<Member> Members = new List<Member>();
        public readonly List<SettingSave> SettingSaves = new List<SettingSave>();
        public readonly List<Leave> Leaves = new List<Leave>();
        public int Changes;
        public bool FailNext;
        public int Port { get; }

        public GameServer(int port)
        {
            Port = port;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(OnContext, null);
        }

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public Member AddMember(string nickname, int loginType, string accountId)
        {
            lock (gate)
            {
                var member = new Member { UserId = nextUserId++, Nickname = nickname, LoginType = loginType };
                member.Links[loginType] = accountId;
                Members.Add(member);
                return member;
            }
        }

        public Member FindMember(long userId)
        {
            lock (gate)
                return Members.FirstOrDefault(m => m.UserId == userId);
        }

        public string SignInOnSite(string username)
        {
            lock (gate)
            {
                string token = Guid.NewGuid().ToString("N");
                siteTokens[token] = username;
                return token;
            }
        }

        public void ExpireToken(string token)
        {
            lock (gate)
                expiredTokens.Add(token);
        }

        public void Dispose()
        {
            try { listener.Close(); } catch (ObjectDisposedException) { }
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(ar);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                return;
            }
            int status = 200;
            JObject answer;
            try
            {
                string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                var body = string.IsNullOrEmpty(text) ? new JObject() : JObject.Parse(text);
                foreach (string key in context.Request.QueryString.AllKeys.Where(k => k != null))
                    body[key] = context.Request.QueryString[key];
                lock (gate)
                {
                    if (FailNext)
                    {
                        FailNext = false;
                        status = 500;
                        answer = Error(99, "failed on request");
                    }
                    else
                        answer = Handle(context.Request.Url.AbsolutePath, body);
                }
            }
            catch (Exception e)
            {
                status = 400;
                answer = Error(98, e.Message);
            }
            if (answer == null)
            {
                status = 404;
                answer = Error(97, "no such path");
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        JObject Handle(string path, JObject body)
        {
            if (path == "/sg/token.php")
            {
                string token = (string)body["token"] ?? string.Empty;
                string state = !siteTokens.TryGetValue(token, out var user) || user != (string)body["username"] ? "FAIL" : expiredTokens.Contains(token) ? "EXPIRED" : "SUCCESS";
                return new JObject { ["TOKEN"] = state };
            }
            if (path == "/api/member/login")
            {
                int type = (int)body["loginType"];
                string accountId = (string)body["accountId"];
                var member = Members.FirstOrDefault(m => m.Links.TryGetValue(type, out var id) && id == accountId);
                if (member == null)
                {
                    member = new Member { UserId = nextUserId, Nickname = "Guest" + nextUserId++ % 100000, LoginType = type };
                    member.Links[type] = accountId;
                    Members.Add(member);
                }
                return Ok(new JObject
                {
                    ["userId"] = member.UserId,
                    ["nickname"] = member.Nickname,
                    ["loginType"] = member.LoginType,
                    ["accountId"] = member.Links[member.LoginType],
                    ["gameSetting"] = new JObject { ["coupon"] = member.Coupon, ["changeAccountCnt"] = member.ChangeAccountCnt, ["options"] = member.Settings }
                });
            }
            var caller = Members.FirstOrDefault(m => m.UserId == (long?)body["userId"]);
            if (caller == null)
                return path.StartsWith("/api/") ? Error(2, "no such member") : null;
            int accountType = (int?)body["accountType"] ?? 0;
            string account = (string)body["accountId"];
            switch (path)
            {
                case "/api/member/setting":
                    caller.Settings = (JObject)body["options"] ?? new JObject();
                    SettingSaves.Add(new SettingSave { UserId = caller.UserId, NightPushTime = (string)body["nightPushTime"], Settings = caller.Settings });
                    return Ok(new JObject());
                case "/api/member/leave":
                    Members.Remove(caller);
                    Leaves.Add(new Leave { UserId = caller.UserId, AccountType = accountType, AccountId = account });
                    return Ok(new JObject());
                case "/api/account/check":
                    var owner = Members.FirstOrDefault(m => m.Links.TryGetValue(accountType, out var id) && id == account);
                    return Ok(new JObject { ["newUserId"] = owner?.UserId ?? -1, ["newNickname"] = owner?.Nickname ?? string.Empty });
                case "/api/account/change":
                    if (Members.Any(m => m != caller && m.Links.TryGetValue(accountType, out var id) && id == account))
                        return Error(3, "account in use");
                    caller.Links[accountType] = account;
                    caller.LoginType = accountType;
                    caller.ChangeAccountCnt++;
                    Changes++;
                    return Ok(new JObject { ["changeAccountCnt"] = caller.ChangeAccountCnt });
            }
            return null;
        }

        static JObject Ok(JObject payload)
        {
            payload["result"] = 0;
            return payload;
        }

        static JObject Error(int code, string message) => new JObject { ["result"] = code, ["message"] = message };
    }
}
