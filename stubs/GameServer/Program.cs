// Stand-in for the game's server: a small HTTP/JSON program that keeps all state in memory
// and listens on the loopback address only (http://127.0.0.1:PORT/). Usage: GameServer PORT
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
    class User
    {
        public int Id;
        public string Name;
        public string UnionId;
        public int Gold = 1000;
        public int LastScore;
        public int BestScore;
        public int LevelCoolTime;
        public int CoolTimeSpend;
        public int LevelSuperFly;
        public string Token = "";
        public string RegisterDate;
        public List<Dictionary<string, object>> Messages = new List<Dictionary<string, object>>();
    }

    static class Program
    {
        static readonly object Gate = new object();
        static readonly List<User> Users = new List<User>();
        static int nextUserId = 1;
        static int nextMsgId = 1;
        static string selfUrl;

        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer PORT");
                return 2;
            }
            selfUrl = "http://127.0.0.1:" + port;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(selfUrl + "/");
            listener.Start();
            Console.WriteLine("GameServer listening on " + selfUrl);
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        static void Serve(HttpListenerContext ctx)
        {
            int status = 200;
            byte[] body = new byte[0];
            try
            {
                string path = ctx.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
                string raw;
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    raw = reader.ReadToEnd();
                object reply;
                lock (Gate)
                    reply = Handle(path, path == "server_version" ? "" : raw);
                if (reply == null)
                    status = 404;
                else
                    body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply, JsonOptions));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                status = 500;
                body = new byte[0];
            }
            try
            {
                ctx.Response.StatusCode = status;
                if (body.Length > 0)
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception) { }
        }

        // Returns the reply object, or null for an unknown path (404).
        static object Handle(string path, string raw)
        {
            if (path == "server_version")
            {
                return Obj("Code", 0, "GameServer", selfUrl, "ResServer", selfUrl, "Env", "dev", "Msg", "ok");
            }
            NameValueCollection form = HttpUtility.ParseQueryString(raw ?? "");
            if (path == "index/user/login")
                return Login(form);

            string[] known = { "index/user/score", "index/user/check_ad", "index/rank/index",
                               "index/strong/up_cool_time", "index/strong/up_super_fly", "index/system/index" };
            if (!known.Contains(path))
                return null;

            User user = Authenticate(form);
            if (user == null)
                return Reply("command_key", Obj("code", 401, "msg", "invalid login"));

            switch (path)
            {
                case "index/user/score":
                    return Score(user, ParseInt(form["score"]));
                case "index/user/check_ad":
                    user.Gold += user.LastScore;
                    return Reply("update_user", UserRow(user));
                case "index/rank/index":
                    return Rank(user);
                case "index/strong/up_cool_time":
                    return Upgrade(user, true);
                case "index/strong/up_super_fly":
                    return Upgrade(user, false);
                default: // index/system/index
                    List<object> msgs = new List<object>();
                    foreach (Dictionary<string, object> m in user.Messages)
                        msgs.Add(Entry("UPDATE_GAME_MSG", m));
                    user.Messages.Clear();
                    return msgs;
            }
        }

        static object Login(NameValueCollection form)
        {
            string unionId = form["unionID"] ?? "";
            string userName = form["userName"] ?? "";
            User user = null;
            if (unionId != "")
                user = Users.FirstOrDefault(u => u.UnionId == unionId);
            if (user == null && userName != "")
                user = Users.FirstOrDefault(u => u.Name == userName);
            if (user == null)
            {
                user = new User { Id = nextUserId++, RegisterDate = Today() };
                user.Name = userName != "" ? userName : "guest" + user.Id;
                user.UnionId = unionId != "" ? unionId : user.Name;
                Users.Add(user);
            }
            user.Token = Guid.NewGuid().ToString("N");
            return new List<object>
            {
                Entry("update_user", UserRow(user)),
                Entry("UPDATE_USER_SESSION", Obj("login_token", user.Token, "user_id", user.Id,
                    "user_name", user.Name, "up_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds(), "open_date", Today())),
                Entry("UPDATE_USER_EQUIP", EquipRow(user))
            };
        }

        static User Authenticate(NameValueCollection form)
        {
            string token = form["login_token"] ?? "";
            int id;
            if (token == "" || !int.TryParse(form["user_id"], out id))
                return null;
            User user = Users.FirstOrDefault(u => u.Id == id);
            return user != null && user.Token == token ? user : null;
        }

        static object Score(User user, int score)
        {
            user.LastScore = score;
            user.Gold += score;
            int isNew = 0;
            if (score > user.BestScore)
            {
                user.BestScore = score;
                isNew = 1;
                DateTime now = DateTime.Now;
                foreach (User u in Users)
                {
                    u.Messages.Add(Obj("id", nextMsgId++, "sender_id", user.Id,
                        "msg", user.Name + " 创造了新纪录 " + score + "米", "avatar", 0, "avatar_border", 0,
                        "talk_type", "system", "create_time", now.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                        "create_date", now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                        "head_url", "", "user_name", user.Name));
                }
            }
            return new List<object>
            {
                Entry("update_user", UserRow(user)),
                Entry("UPDATE_USER_RANK", RankRow(user, isNew, 0))
            };
        }

        static object Rank(User caller)
        {
            List<object> list = new List<object>();
            int order = 1;
            foreach (User u in Users.OrderByDescending(u => u.BestScore).ThenBy(u => u.Id))
                list.Add(Entry("UPDATE_USER_RANK", RankRow(u, 0, order++)));
            list.Add(Entry("UPDATE_USER_RANK", RankRow(caller, 0, 0)));
            return list;
        }

        static object Upgrade(User user, bool coolTime)
        {
            int level = coolTime ? user.LevelCoolTime : user.LevelSuperFly;
            int cost = (level + 1) * 200;
            if (user.Gold < cost)
                return Reply("command_key", Obj("code", 1001, "msg", "gold not enough"));
            user.Gold -= cost;
            if (coolTime)
            {
                user.LevelCoolTime++;
                user.CoolTimeSpend += cost;
            }
            else
            {
                user.LevelSuperFly++;
            }
            return new List<object>
            {
                Entry("UPDATE_USER_EQUIP", EquipRow(user)),
                Entry("update_user", UserRow(user))
            };
        }

        static Dictionary<string, object> UserRow(User u)
        {
            return Obj("user_id", u.Id, "user_name", u.Name, "gold", u.Gold, "diamonds", 0, "red_gold", 0,
                "platform_uid", u.UnionId, "device_type", "", "device_id", "", "channel_id", "", "packet_name", "",
                "invote_uid", 0, "head_url", "", "register_date", u.RegisterDate, "vip_ext", 0, "vip", 0,
                "last_score", u.LastScore);
        }

        static Dictionary<string, object> EquipRow(User u)
        {
            return Obj("user_id", u.Id, "level_cooltime", u.LevelCoolTime, "cooltime_spend_amount", u.CoolTimeSpend,
                "level_superfly", u.LevelSuperFly, "superlay_speed_amount", 0, "rocket_init_power", 10,
                "rocket_init_light", 5, "rocket_power_add", 1.5);
        }

        static Dictionary<string, object> RankRow(User u, int isNew, int order)
        {
            return Obj("user_id", u.Id, "user_name", u.Name, "time_key", Today(), "icon", "",
                "score", u.BestScore, "before_user_name", "", "is_new_score", isNew, "order", order);
        }

        static List<object> Reply(string command, object data)
        {
            return new List<object> { Entry(command, data) };
        }

        static Dictionary<string, object> Entry(string command, object data)
        {
            return Obj("command", command, "data", data);
        }

        // Builds a JSON object from alternating key/value arguments, keeping their order.
        static Dictionary<string, object> Obj(params object[] kv)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < kv.Length; i += 2)
                d[(string)kv[i]] = kv[i + 1];
            return d;
        }

        static int ParseInt(string s)
        {
            s = (s ?? "").Trim();
            int i;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                return i;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                && d > int.MinValue && d < int.MaxValue)
                return (int)d;
            return 0;
        }

        static string Today()
        {
            return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
