// Stand-in for the game server: answers on 127.0.0.1 every action the client posts, from each open_id's state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed class Server
    {
        // The server's own rules (the client reads them from the replies).
        const int HeavenCdTime = 3 * 60 * 60;       // sacrifice cool-down, seconds
        const double SpeedCostPerMinute = 1.0;      // diamonds per minute of remaining cool-down
        const int GuideRewardDiamonds = 100;        // newbie guide reward
        const double NewUserMoney = 100;            // plain money of a new user; monster 1 starts locked and affordable
        const int MonsterCount = 10;

        sealed class User
        {
            public JObject Data;        // every field the client reads, as kept here
            public DateTime SpeedDay;   // the day today_speed_times counts
        }

        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, User> _users = new Dictionary<string, User>();
        readonly Random _random = new Random();
        readonly int _minVersion;
        readonly string _upgradeUrl;
        int _nextUserId = 10001;
        Thread _thread;

        public int Port { get; private set; }
        public string Url => "http://127.0.0.1:" + Port + "/";

        Server(int port, int minVersion, string upgradeUrl)
        {
            Port = port;
            _minVersion = minVersion;
            _upgradeUrl = upgradeUrl ?? "";
        }

        /// <summary>Starts listening on 127.0.0.1:port (0 picks a free port) and returns once listening.</summary>
        public static Server Start(int port, int minVersion = 0, string upgradeUrl = null)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Server server = new Server(port, minVersion, upgradeUrl);
            server._listener.Prefixes.Add(server.Url);
            server._listener.Start();
            server._thread = new Thread(server.Loop) { IsBackground = true, Name = "GameServer" };
            server._thread.Start();
            Console.WriteLine("listening on " + server.Url);
            return server;
        }

        public void Stop()
        {
            try { _listener.Stop(); _listener.Close(); } catch (Exception) { }
            _thread?.Join(2000);
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e) { Console.WriteLine("error: " + e); try { ctx.Response.Abort(); } catch (Exception) { } }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
            Dictionary<string, string> form = ReadForm(ctx.Request);
            string openId = ctx.Request.QueryString["openid"] ?? "";
            if (path.EndsWith("login_test") && form.TryGetValue("open_id", out string formOpenId))
            {
                openId = formOpenId;
            }
            Console.WriteLine(path + " " + openId);

            JObject reply;
            lock (_users)
            {
                reply = path == "check_force_upgrade.php" ? CheckForceUpgrade(form) : Answer(path, openId, form);
            }
            byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            string text;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                form[key] = value;
            }
            return form;
        }

        // No envelope; the client reads need_upgrade and upgrade_url at the top level.
        JObject CheckForceUpgrade(Dictionary<string, string> form)
        {
            form.TryGetValue("version", out string version);
            bool below = long.TryParse(version, out long v) ? v < _minVersion : string.CompareOrdinal(version ?? "", _minVersion.ToString()) < 0;
            return new JObject { ["need_upgrade"] = below ? 1 : 0, ["upgrade_url"] = below ? _upgradeUrl : "" };
        }

        static JObject Ok(JObject data) => new JObject { ["succ"] = 1, ["msg"] = "", ["data"] = data ?? new JObject() };

        JObject Answer(string path, string openId, Dictionary<string, string> form)
        {
            if (path.StartsWith("log/api/"))
            {
                return Ok(null);
            }
            string action = path.Substring(path.LastIndexOf('/') + 1);
            int now = Now();
            User user;
            switch (action)
            {
                case "login_test":
                {
                    bool isNew = !_users.ContainsKey(openId);
                    if (isNew)
                    {
                        _users[openId] = NewUser(openId, now);
                    }
                    return Ok(new JObject { ["is_new_user"] = isNew, ["is_test_server"] = 1 });
                }
                case "userinfo":
                case "process_exception":
                    return Ok(FullInfo(GetUser(openId, now), now));
                case "sync_data_to_server_v130":
                    Sync(GetUser(openId, now), form);
                    return Ok(null);
                case "sacrifice_with_retain_weight_v110":
                    user = GetUser(openId, now);
                    Sacrifice(user, form.GetValueOrDefault("param1") == "1", now);
                    return Ok(FullInfo(user, now));
                case "get_speed_heaven_cost_v110":
                    return Ok(new JObject { ["speed_cost"] = SpeedCostPerMinute });
                case "speed_heaven_time_v110":
                    return Ok(SpeedUp(GetUser(openId, now), now));
                case "get_user_random_name":
                    return Ok(new JObject { ["name"] = RandomName() });
                case "set_userinfo":
                {
                    JObject d = GetUser(openId, now).Data;
                    if (form.TryGetValue("userName", out string name)) d["name"] = name;
                    if (form.TryGetValue("portraitId", out string portrait) && int.TryParse(portrait, out int p)) d["portrait_id"] = p;
                    return Ok(new JObject { ["openid"] = d["openid"], ["user_id"] = d["user_id"], ["name"] = d["name"], ["portrait_id"] = d["portrait_id"] });
                }
                case "gain_guide_reward":
                {
                    JObject d = GetUser(openId, now).Data;
                    JArray rewards = new JArray();
                    if ((int)d["is_gain_guide"] == 0)
                    {
                        d["is_gain_guide"] = 1;
                        d["diamond_count"] = (int)d["diamond_count"] + GuideRewardDiamonds;
                        rewards.Add(new JObject { ["reward_type"] = "diamond", ["reward"] = GuideRewardDiamonds });
                    }
                    return Ok(new JObject { ["reward"] = new JObject { ["reward_list"] = rewards } });
                }
                case "test_clear_user":
                    _users.Remove(openId);
                    return Ok(null);
                case "test_reset":
                    _users[openId] = NewUser(openId, now);
                    return Ok(null);
                case "test_add_diamond":
                {
                    JObject d = GetUser(openId, now).Data;
                    int count = form.TryGetValue("count", out string c) && int.TryParse(c, out int n) ? n : 0;
                    d["diamond_count"] = (int)d["diamond_count"] + count;
                    return Ok(new JObject { ["diamond_count"] = d["diamond_count"] });
                }
                default:
                    return new JObject { ["succ"] = 0, ["msg"] = "unknown action " + path, ["data"] = new JObject() };
            }
        }

        static int Now() => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();

        // A request for an open_id that never logged in gets a new user, as login_test would make.
        User GetUser(string openId, int now)
        {
            if (!_users.TryGetValue(openId, out User user))
            {
                user = NewUser(openId, now);
                _users[openId] = user;
            }
            if (user.SpeedDay != DateTime.Now.Date)
            {
                user.SpeedDay = DateTime.Now.Date;
                user.Data["today_speed_times"] = 0;
            }
            return user;
        }

        User NewUser(string openId, int now)
        {
            JArray monsters = new JArray();
            for (int id = 1; id <= MonsterCount; id++)
            {
                monsters.Add(new JObject { ["id"] = id, ["weight"] = 0, ["breakthrough_level"] = 0, ["feed_cost_reduce_rate"] = 1.0 });
            }
            JObject data = new JObject
            {
                ["openid"] = openId,
                ["user_id"] = (_nextUserId++).ToString(),
                ["name"] = RandomName(),
                ["portrait_id"] = 0,
                ["diamond_count"] = 0,
                ["sacrifice_times"] = 0,
                ["super_sacrifice_times"] = 0,
                ["today_speed_times"] = 0,
                ["last_heaven_time"] = 0.0,
                ["last_retain_weight_time"] = 0.0,
                ["sacrifice_keep_weight_free_times"] = 0,
                ["watch_ad_times"] = 0,
                ["shop_rate"] = 1.0,
                ["can_reward"] = 0,
                ["create_time"] = (double)now,
                ["is_gain_guide"] = 0,
                ["money_count"] = NewUserMoney,
                ["money_unit"] = 0,
                ["history_money_count"] = NewUserMoney,
                ["history_money_unit"] = 0,
                ["buff"] = 0.0,
                ["double_cd_time"] = 0.0,
                ["money_tech_info"] = "",
                ["history_money_tech_info"] = "",
                ["egg_count"] = 0.0,
                ["egg_unit"] = 0,
                ["egg_super_count"] = 0.0,
                ["egg_super_unit"] = 0,
                ["egg_rate"] = 0.0,
                ["badge_info"] = "",
                ["anim_list"] = monsters,
            };
            return new User { Data = data, SpeedDay = DateTime.Now.Date };
        }

        // The user object plus the server settings and clock the client reads at login.
        JObject FullInfo(User user, int now)
        {
            JObject info = (JObject)user.Data.DeepClone();
            info["server_time"] = (double)now;
            info["tomorrow_time"] = (double)new DateTimeOffset(DateTime.Now.Date.AddDays(1)).ToUnixTimeSeconds();
            info["need_fix_sacrifice"] = 0;
            info["is_test_server"] = 1;
            info["heaven_cd_time"] = HeavenCdTime;
            info["ad_unlock_monster"] = 0;
            info["login_reward_open"] = 0;
            info["server_version"] = typeof(Server).Assembly.GetName().Version.ToString();
            info["customer_text"] = "Game server stand-in at " + Url;
            info["dev_open"] = true;
            return info;
        }

        // What the client sends replaces what it owns; diamonds and sacrifice fields stay the server's.
        static void Sync(User user, Dictionary<string, string> form)
        {
            foreach (string key in new[] { "user_attr", "user_output_attr" })
            {
                if (form.TryGetValue(key, out string json) && JsonConvert.DeserializeObject(json) is JObject attr)
                {
                    foreach (KeyValuePair<string, JToken> field in attr)
                    {
                        user.Data[field.Key] = field.Value;
                    }
                }
            }
            if (form.TryGetValue("user_anim_list_attr", out string animJson) && JsonConvert.DeserializeObject(animJson) is JObject anims)
            {
                JArray list = new JArray();
                foreach (JToken value in anims.Properties().Select(p => p.Value))
                {
                    if (JsonConvert.DeserializeObject((string)value) is JObject monster) list.Add(monster);
                }
                user.Data["anim_list"] = new JArray(list.OrderBy(m => (int)m["id"]));
            }
        }

        // As the client's local rule: techs cleared, souls from history money, cool-down restarts; weights kept.
        static void Sacrifice(User user, bool isSuper, int now)
        {
            JObject d = user.Data;
            Big history = new Big((double)d["history_money_count"], (int)d["history_money_unit"]);
            Big normal = new Big((double)d["egg_count"], (int)d["egg_unit"]);
            Big super = new Big((double)d["egg_super_count"], (int)d["egg_super_unit"]);

            Big total = Big.Mul(Big.Sqrt(Big.DivUnits(history, 5)), 150.0);
            Big gain = Big.Sub(total, normal);
            Big superGain = isSuper ? Big.Mul(gain, 0.1) : new Big(0, 0);
            normal = Big.Add(normal, gain);
            super = Big.Add(super, superGain);

            d["egg_count"] = normal.Num;
            d["egg_unit"] = normal.Unit;
            d["egg_super_count"] = super.Num;
            d["egg_super_unit"] = super.Unit;
            d["money_tech_info"] = "";
            d["sacrifice_times"] = (int)d["sacrifice_times"] + 1;
            d["super_sacrifice_times"] = (int)d["super_sacrifice_times"] + (isSuper ? 1 : 0);
            d["last_heaven_time"] = (double)now;
        }

        // The day's first speed-up is the free (ad) one; later ones cost diamonds for the remaining minutes.
        static JObject SpeedUp(User user, int now)
        {
            JObject d = user.Data;
            int times = (int)d["today_speed_times"];
            double last = (double)d["last_heaven_time"];
            if (times > 0)
            {
                double remain = Math.Max(last + HeavenCdTime - now, 0);
                int cost = Math.Max((int)Math.Floor(SpeedCostPerMinute * Math.Ceiling(remain / 60)), 1);
                d["diamond_count"] = (int)d["diamond_count"] - cost;
            }
            d["today_speed_times"] = times + 1;
            d["last_heaven_time"] = last - HeavenCdTime;
            return new JObject
            {
                ["server_time"] = (double)now,
                ["diamond_count"] = d["diamond_count"],
                ["last_heaven_time"] = d["last_heaven_time"],
                ["today_speed_times"] = d["today_speed_times"],
            };
        }

        string RandomName() => "Player" + _random.Next(1000, 10000);

        // The client's number form: num × 1000^unit, with its unit adjustment.
        struct Big
        {
            public double Num;
            public int Unit;
            public Big(double num, int unit) { Num = num; Unit = unit; Adjust(); }

            void Adjust()
            {
                while (Math.Abs(Num) > 0 && Num > -1 && Num < 1 && Unit > 0) { Num *= 1000; Unit--; }
                while (Num >= 1000) { Num /= 1000; Unit++; }
            }

            static void Align(ref Big a, ref Big b)
            {
                while (a.Unit > b.Unit) { b.Num /= 1000; b.Unit++; }
                while (a.Unit < b.Unit) { a.Num /= 1000; a.Unit++; }
            }

            public static Big Add(Big a, Big b) { Align(ref a, ref b); return new Big(a.Num + b.Num, a.Unit); }
            public static Big Sub(Big a, Big b) { Align(ref a, ref b); return new Big(a.Num - b.Num, a.Unit); }
            public static Big Mul(Big a, double f) => new Big(a.Num * f, a.Unit);

            public static Big DivUnits(Big a, int units)
            {
                double num = a.Num;
                int unit = a.Unit - units;
                for (; unit < 0; unit++) num /= 1000;
                return new Big(num, unit);
            }

            public static Big Sqrt(Big a)
            {
                double v = Math.Sqrt(a.Num);
                if (a.Unit % 2 != 0) v *= Math.Sqrt(1000);
                return new Big(v, a.Unit / 2);
            }
        }
    }
}
