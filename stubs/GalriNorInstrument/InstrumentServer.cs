// Stand-in instrument (not the device): answers the JSON envelope of BrivaTia.Communication
// ({"id","command","group","options"} -> {"id","command","group","data"}) from the state it holds.
// Nothing is canned: every answer is read from the state, and what is written is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalriNorInstrumentStandIn
{
    public class InstrumentServer : IDisposable
    {
        /// <summary>
        /// Groups that hold one object; every other group is a list of objects.
        /// </summary>
        private static readonly HashSet<string> SingleGroups = new HashSet<string>
        {
            "autoDiscovery", "status", "instrumentSetting", "currentSetting", "manufacturerInfo", "passcode", "progressStatus", "thirdPartyAPI"
        };

        private readonly object stateLock = new object();
        private readonly List<WebSocketConnection> clients = new List<WebSocketConnection>();
        private readonly JObject state;
        private TcpListener listener;
        private UdpClient discovery;
        private long nextId;

        public InstrumentServer(int port = 8181, JObject state = null)
        {
            Port = port;
            this.state = state ?? NewState("GalriNor", "GalriNor 3016", "1001", "2.6.0");
            nextId = 1;
        }

        public int Port { get; private set; }

        /// <summary>
        /// A new instrument: its identity, idle, users off, empty lists.
        /// </summary>
        public static JObject NewState(string name, string modelName, string serialNumber, string firmware)
        {
            return new JObject
            {
                ["autoDiscovery"] = new JObject
                {
                    ["N"] = name, ["MN"] = modelName, ["SN"] = serialNumber, ["MAC"] = "", ["LO"] = "",
                    ["CS"] = new JObject { ["A"] = false, ["F"] = false, ["L"] = false, ["RS"] = "IDLE", ["S"] = false, ["UE"] = false },
                    ["FW"] = new JObject { ["ME"] = "", ["MA"] = firmware }
                },
                ["status"] = new JObject { ["runningState"] = "IDLE", ["linuxStatus"] = new JObject { ["firmware"] = new JObject { ["main"] = firmware } } },
                ["instrumentSetting"] = new JObject { ["instrumentName"] = name, ["authenticationParam"] = new JObject { ["enableUsers"] = false } },
                ["currentSetting"] = new JObject { ["id"] = "1" },
                ["remoteMode"] = false
            };
        }

        public static JObject LoadState(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        /// <summary>
        /// Date strings stay strings, so a value reads back exactly as it was written.
        /// </summary>
        private static JObject Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        public bool RemoteMode
        {
            get { lock (stateLock) return (bool?)state["remoteMode"] ?? false; }
        }

        /// <summary>
        /// The state as it stands (a copy).
        /// </summary>
        public JObject State
        {
            get { lock (stateLock) return (JObject)state.DeepClone(); }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = AcceptClients();
        }

        /// <summary>
        /// Answers network discovery: a datagram holding the keyword, sent to the multicast group,
        /// gets the discovery answer back.
        /// </summary>
        public void StartDiscovery(string multicastAddress = "224.0.0.1", int udpPort = 30303, string keyword = "LORLEDOR")
        {
            discovery = new UdpClient();
            discovery.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            discovery.Client.Bind(new IPEndPoint(IPAddress.Any, udpPort));
            try
            {
                discovery.JoinMulticastGroup(IPAddress.Parse(multicastAddress));
            }
            catch (SocketException)
            {
                // no multicast route; datagrams sent to this host still arrive
            }
            _ = AnswerDiscovery(discovery, keyword);
        }

        /// <summary>
        /// A record the instrument has just taken: kept and broadcast to every client.
        /// </summary>
        public void AddDataRecord(JObject record)
        {
            lock (stateLock)
                Collection("dataRecord").Add(record);
            Broadcast("dataRecord", record);
        }

        public void Broadcast(string group, JToken data)
        {
            var message = new JObject { ["command"] = "broadcast", ["group"] = group, ["data"] = data }.ToString(Formatting.None);
            WebSocketConnection[] all;
            lock (clients)
                all = clients.ToArray();
            foreach (var client in all)
                client.Send(message);
        }

        private async Task AcceptClients()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return; // stopped
                }
                _ = Serve(new WebSocketConnection(tcp));
            }
        }

        private async Task Serve(WebSocketConnection connection)
        {
            var session = new Session();
            try
            {
                if (!await connection.Handshake().ConfigureAwait(false))
                    return;
                lock (clients)
                    clients.Add(connection);
                string text;
                while ((text = await connection.Receive().ConfigureAwait(false)) != null)
                {
                    var reply = Answer(text, session);
                    if (reply != null)
                        connection.Send(reply);
                }
            }
            catch (Exception)
            {
                // the link broke
            }
            finally
            {
                lock (clients)
                    clients.Remove(connection);
                connection.Dispose();
            }
        }

        private async Task AnswerDiscovery(UdpClient udp, string keyword)
        {
            while (true)
            {
                UdpReceiveResult received;
                try
                {
                    received = await udp.ReceiveAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                if (Encoding.UTF8.GetString(received.Buffer).Trim() != keyword)
                    continue;
                JObject answer;
                lock (stateLock)
                    answer = DiscoveryAnswer();
                var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                await udp.SendAsync(bytes, bytes.Length, received.RemoteEndPoint).ConfigureAwait(false);
            }
        }

        private class Session
        {
            public string User;
        }

        /// <summary>
        /// One request in, its reply out (null for text that is not a request).
        /// </summary>
        private string Answer(string text, Session session)
        {
            JObject request;
            try
            {
                request = Parse(text);
            }
            catch (JsonException)
            {
                return null;
            }

            var command = (string)request["command"];
            var group = (string)request["group"];
            var options = request["options"];
            var reply = new JObject { ["id"] = request["id"], ["command"] = command, ["group"] = group };
            JToken broadcast = null;
            var broadcastGroup = group;
            lock (stateLock)
            {
                try
                {
                    reply["data"] = Execute(command, group, options, session, ref broadcast, ref broadcastGroup);
                }
                catch (Exception e)
                {
                    reply["data"] = null;
                    reply["error"] = e.Message;
                }
            }
            if (broadcast != null)
                Broadcast(broadcastGroup, broadcast);
            return reply.ToString(Formatting.None);
        }

        private JToken Execute(string command, string group, JToken options, Session session, ref JToken broadcast, ref string broadcastGroup)
        {
            if (group == "autoDiscovery")
                return DiscoveryAnswer();

            if (group == "command")
            {
                broadcastGroup = "status";
                return RunCommand(command, options, session, ref broadcast);
            }

            if (group == "authentication")
                return Authenticate(command, options, session);

            if (group == "instrumentConfig")
                return command == "set" ? ImportConfig(options, session) : ExportConfig();

            if (SingleGroups.Contains(group))
            {
                if (command == "read" || command == "get")
                    return state[group];
                var before = state[group] as JObject ?? new JObject();
                var after = (JObject)before.DeepClone();
                if (options is JObject changes)
                    after.Merge(changes, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Ignore });
                state[group] = after;
                Audit(group, "update", before, after, session);
                broadcast = after;
                return after;
            }

            var list = Collection(group);
            switch (command)
            {
                case "read":
                case "get":
                    return Query(list, options as JObject);
                case "create":
                {
                    var item = (JObject)((JObject)options).DeepClone();
                    if (item["id"] == null || item["id"].Type == JTokenType.Null)
                        item["id"] = (nextId++).ToString();
                    list.Add(item);
                    Audit(group, "create", null, item, session);
                    return item;
                }
                case "update":
                case "set":
                {
                    var item = Find(list, options);
                    if (item == null)
                        throw new InvalidOperationException("No such " + group);
                    var before = item.DeepClone();
                    item.Merge(options, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                    Audit(group, "update", before, item, session);
                    return item;
                }
                case "delete":
                {
                    var item = Find(list, options);
                    if (item == null)
                        throw new InvalidOperationException("No such " + group);
                    list.Remove(item);
                    Audit(group, "delete", item, null, session);
                    return item;
                }
                default:
                    throw new InvalidOperationException("Unknown command " + command);
            }
        }

        private JObject DiscoveryAnswer()
        {
            var answer = (JObject)state["autoDiscovery"].DeepClone();
            answer["P"] = Port.ToString();
            answer["IP"] = "127.0.0.1";
            var name = state.SelectToken("instrumentSetting.instrumentName");
            if (name != null)
                answer["N"] = name;
            var status = (JObject)(answer["CS"] ?? (answer["CS"] = new JObject()));
            status["RS"] = state.SelectToken("status.runningState") ?? status["RS"];
            status["UE"] = state.SelectToken("instrumentSetting.authenticationParam.enableUsers") ?? status["UE"];
            return answer;
        }

        private JToken RunCommand(string command, JToken options, Session session, ref JToken broadcast)
        {
            var name = (string)options?["command"];
            var value = options?["value"];
            switch (name)
            {
                case "remoteMode":
                    if (command == "set")
                        state["remoteMode"] = (bool)value;
                    return state["remoteMode"];
                case "start":
                case "stop":
                    state["status"]["runningState"] = name == "start" ? "SAMPLING" : "IDLE";
                    Audit("command", name, null, null, session);
                    broadcast = state["status"].DeepClone();
                    return true;
                case "setDateTime":
                    state["dateTime"] = value;
                    Audit("command", name, null, value, session);
                    return true;
                default:
                    throw new InvalidOperationException("Unknown command " + name);
            }
        }

        private JToken Authenticate(string command, JToken options, Session session)
        {
            if (command == "delete")
            {
                Audit("authentication", "logout", null, null, session);
                session.User = null;
                return true;
            }

            var username = (string)options?["username"];
            var password = (string)options?["password"] ?? string.Empty;
            var user = Collection("user").FirstOrDefault(u => (string)u["username"] == username);
            var success = user != null && HashPassword(password, (string)user["salt"]) == (string)user["password"];
            var result = new JObject { ["success"] = success, ["message"] = success ? "Login successful" : "Invalid username or password" };
            if (success)
            {
                var shown = (JObject)user.DeepClone();
                shown.Remove("password");
                shown.Remove("salt");
                result["user"] = shown;
                session.User = username;
            }
            Audit("authentication", success ? "login" : "login failed", null, username, session);
            return result;
        }

        /// <summary>
        /// PBKDF2 (HMAC-SHA256, 10000 rounds, 32 bytes) of the password with the salt's UTF-8
        /// bytes, Base64: the hash a user's "password" holds.
        /// </summary>
        private static string HashPassword(string password, string salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(password), Encoding.UTF8.GetBytes(salt ?? string.Empty), 10000, HashAlgorithmName.SHA256))
                return Convert.ToBase64String(pbkdf2.GetBytes(32));
        }

        /// <summary>
        /// The configuration: every list under its plural name, the settings, and the extra keys
        /// kept under "instrumentConfig" (validation, configName...).
        /// </summary>
        private JObject ExportConfig()
        {
            var config = state["instrumentConfig"] is JObject extra ? (JObject)extra.DeepClone() : new JObject();
            foreach (var property in state.Properties().Where(p => p.Value is JArray && !IsRecordGroup(p.Name)))
                config[property.Name + "s"] = property.Value.DeepClone();
            config["settings"] = state["instrumentSetting"]?.DeepClone();
            return config;
        }

        private JObject ImportConfig(JToken options, Session session)
        {
            var config = (JObject)options;
            var extra = state["instrumentConfig"] as JObject ?? new JObject();
            foreach (var property in config.Properties())
            {
                if (property.Name == "settings")
                    state["instrumentSetting"] = property.Value.DeepClone();
                else if (property.Value is JArray list && property.Name.EndsWith("s", StringComparison.Ordinal))
                    state[property.Name.Substring(0, property.Name.Length - 1)] = list.DeepClone();
                else
                    extra[property.Name] = property.Value.DeepClone();
            }
            state["instrumentConfig"] = extra;
            Audit("instrumentConfig", "import", null, null, session);
            return new JObject { ["pass"] = true, ["errorCodes"] = new JArray() };
        }

        private static bool IsRecordGroup(string group)
        {
            return group == "dataRecord" || group == "auditTrail" || group == "dataReport" || group == "calibration";
        }

        private JArray Collection(string group)
        {
            if (!(state[group] is JArray list))
                state[group] = list = new JArray();
            return list;
        }

        private static JObject Find(JArray list, JToken options)
        {
            var id = options?["id"] ?? options?["ID"] ?? options?["Id"];
            return list.OfType<JObject>().FirstOrDefault(item => JToken.DeepEquals(item["id"] ?? item["ID"] ?? item["Id"], id));
        }

        private void Audit(string collection, string message, JToken before, JToken after, Session session)
        {
            Collection("auditTrail").Add(new JObject
            {
                ["collection"] = collection,
                ["field"] = "",
                ["message"] = message,
                ["oldValue"] = before?.ToString(Formatting.None),
                ["newValue"] = after?.ToString(Formatting.None),
                ["user"] = session.User,
                ["timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ")
            });
        }

        /// <summary>
        /// The list as the options ask: templates/defaults only when included, andFilters, sort,
        /// then count, the distinct values of one field, or a page (pages from 1).
        /// </summary>
        private static JToken Query(JArray list, JObject options)
        {
            IEnumerable<JObject> items = list.OfType<JObject>();
            var includeTemplate = (bool?)options?["includeTemplate"] ?? false;
            var includeDefault = (bool?)options?["includeDefault"] ?? true;
            items = items.Where(item => ((string)item["type"] != "template" || includeTemplate) && ((string)item["type"] != "default" || includeDefault));

            if (options?["andFilters"] is JArray filters)
                foreach (var filter in filters.OfType<JObject>())
                    items = items.Where(item => Matches(Field(item, (string)filter["fieldPath"]), (string)filter["comparisonOperator"], filter["comparisonArgument"])).ToList();

            if (options?["sort"] is JArray sorts)
                foreach (var sort in sorts.OfType<JObject>().Reverse())
                {
                    var field = (string)sort["sortField"];
                    var ascending = (bool?)sort["sortAscending"] ?? true;
                    var sorted = items.ToList();
                    var comparer = Comparer<JObject>.Create((a, b) => Compare(Field(a, field), Field(b, field)));
                    items = ascending ? sorted.OrderBy(i => i, comparer).ToList() : sorted.OrderByDescending(i => i, comparer).ToList();
                }

            if (options?["count"] != null)
                return items.Count();

            if ((string)options?["mode"] == "unique")
            {
                var distinct = new JArray();
                foreach (var value in items.Select(item => Field(item, (string)options["unique"])).Where(v => v != null))
                    if (!distinct.Any(d => JToken.DeepEquals(d, value)))
                        distinct.Add(value.DeepClone());
                return distinct;
            }

            if (options?["pagination"] is JObject pagination)
            {
                var page = Math.Max((int?)pagination["page"] ?? 1, 1);
                var pageSize = Math.Max((int?)pagination["pageSize"] ?? 1000, 1);
                items = items.Skip((page - 1) * pageSize).Take(pageSize);
            }

            return new JArray(items.Select(item => item.DeepClone()));
        }

        /// <summary>
        /// A dotted field path, matched without regard to case ("location.locationNumber" finds
        /// "Location": {"locationNumber"}).
        /// </summary>
        private static JToken Field(JObject item, string path)
        {
            JToken current = item;
            foreach (var part in (path ?? string.Empty).Split('.'))
            {
                current = (current as JObject)?.Properties().FirstOrDefault(p => string.Equals(p.Name, part, StringComparison.OrdinalIgnoreCase))?.Value;
                if (current == null)
                    return null;
            }
            return current;
        }

        private static bool Matches(JToken value, string comparison, JToken argument)
        {
            switch (comparison)
            {
                case "equal":
                    return Compare(value, argument) == 0;
                case "notEqual":
                    return Compare(value, argument) != 0;
                case "inList":
                    return argument is JArray list && list.Any(a => Compare(value, a) == 0);
                case "greaterThanOrEqual":
                    return value != null && Compare(value, argument) >= 0;
                case "lessThanOrEqual":
                    return value != null && Compare(value, argument) <= 0;
                case "greaterThan":
                    return value != null && Compare(value, argument) > 0;
                case "lessThan":
                    return value != null && Compare(value, argument) < 0;
                default:
                    throw new InvalidOperationException("Unknown comparison " + comparison);
            }
        }

        /// <summary>
        /// Numbers as numbers, dates as instants, everything else as text.
        /// </summary>
        private static int Compare(JToken a, JToken b)
        {
            if (a == null || a.Type == JTokenType.Null || b == null || b.Type == JTokenType.Null)
                return (a == null || a.Type == JTokenType.Null).CompareTo(b == null || b.Type == JTokenType.Null) * -1;
            var textA = a.Type == JTokenType.Date ? ((DateTime)a).ToUniversalTime().ToString("o") : a.ToString();
            var textB = b.Type == JTokenType.Date ? ((DateTime)b).ToUniversalTime().ToString("o") : b.ToString();
            if (double.TryParse(textA, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var numberA)
                && double.TryParse(textB, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var numberB))
                return numberA.CompareTo(numberB);
            if (DateTime.TryParse(textA, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var dateA)
                && DateTime.TryParse(textB, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var dateB))
                return dateA.CompareTo(dateB);
            return string.CompareOrdinal(textA, textB);
        }

        public void Dispose()
        {
            listener?.Stop();
            discovery?.Close();
            WebSocketConnection[] all;
            lock (clients)
                all = clients.ToArray();
            foreach (var client in all)
                client.Dispose();
        }
    }
}
