// Part of the printer stand-in (see PrinterStandIn.cs): the device's PJL port (raw TCP on 127.0.0.1, 9100 on a
// real printer). A request is UEL + "@PJL ..." lines (+ data) + UEL; the connection stays open, so the ComApi ECHO and
// the real command come on one socket. Each command that has an answer gets: the command line echoed, the data
// lines, then a form feed. Commands are recognised by the texts of xml/Printer/AccessCommand/CommandString.xml
// (matched by property name, so the texts may change) and by the job-log commands of xml/PrinterMeta/*.xml
// (PrinterJobLog/PJL@Value); standard PJL (ECHO, INFO, INQUIRE/DINQUIRE, DEFAULT, FS*) is answered too.
// A print job (JOB NAME, SET USERNAME/RENDERMODE/DUPLEX/PAPER, ENTER LANGUAGE + data up to the next UEL, EOJ) is
// added to the job log as DeviceState.PrintJob does; a form feed in its data ends a page.
// Name-PIN and name-password lists travel in the device's byte-pair form (random pad byte, byte XOR pad), which
// the device has to read and write.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace StandIns
{
    public class PjlServer
    {
        private static readonly byte[] Uel = Encoding.ASCII.GetBytes("\x1b%-12345X");
        private const int ReadBuffer = 256;

        private class Template
        {
            public string Name;
            public Regex Pattern;
            public int Literal;
        }

        /// <summary>The print job of one connection: its SET variables and JOB name, whether it is open and its data so far.</summary>
        private class Job
        {
            public readonly Dictionary<string, string> Variables = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string Host;
            public bool Open;
            public bool InData;
            public bool Data;
            public int Pages;
        }

        /// <summary>Fixed-value writes: command name, variable, value.</summary>
        private static readonly string[][] FixedWrites =
        {
            new[] { "setprintpolicyoncommand", "PRINTPOLICY", "ON" }, new[] { "setprintpolicyoffcommand", "PRINTPOLICY", "OFF" },
            new[] { "setdefaultauthmodepinidcommand", "DEFAULTAUTHMODE", "PIN" }, new[] { "setdefaultauthmodeuserauthcommand", "DEFAULTAUTHMODE", "USERAUTH" },
            new[] { "setuserauthmodelocalcommand", "USERAUTHMODE", "LOCAL" }, new[] { "setuserauthmodeldapcommand", "USERAUTHMODE", "LDAP" },
            new[] { "setuserauthmodesecureprotocolcommand", "USERAUTHMODE", "SECUREPROTOCOL" },
            new[] { "setkakinlogfullmodejobcancelcommand", "KAKINLOGFULLMODE", "JOBCANCEL" },
            new[] { "setkakinlogfullmodenologcommand", "KAKINLOGFULLMODE", "NOLOG" },
            new[] { "setkakinlogfullmodelogoverwritecommand", "KAKINLOGFULLMODE", "LOGOVERWRITE" },
            new[] { "setdefaultaccesscontrolcommand", "DEFAULTACCESSCONTROL", "ON" }, new[] { "deletedefaultaccesscontrolcommand", "DEFAULTACCESSCONTROL", "OFF" }
        };

        /// <summary>Commands whose answer carries bytes after the echo line (no line may be added to it).</summary>
        private static readonly HashSet<string> BinaryReplies = new HashSet<string>
        {
            "getnampinlistcommand", "setnampinlistcommand", "deletenampinlistcommand",
            "getnamepwlist", "setnamepwlist", "deletenamepwlist", "checkpassword"
        };

        private static readonly Regex ListCommand = new Regex(
            "^(add|delete|getall|get|setall)(pin|capmloginame|capmloginname|capmapplication|capmdocument|capmhostname)(possibleattribute|attribute)?command$");

        private readonly DeviceState state;
        private readonly int port;
        private readonly List<Template> templates = new List<Template>();
        private readonly List<string> jobLogCommands = new List<string>();
        private string logStart = "LOGSTART", logEnd = "LOGEND", logCount = "LOGCOUNT", logMatching = "NEXTID";
        private TcpListener listener;
        private Thread thread;
        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>Job-log records per reply; more give NEXTID + CONTINUED.</summary>
        public int JobLogPageSize = 10;

        public PjlServer(DeviceState state, int port, string siteRoot)
        {
            this.state = state;
            this.port = port;
            string xml = Path.Combine(siteRoot ?? ".", "xml");
            LoadCommands(Path.Combine(Path.Combine(Path.Combine(xml, "Printer"), "AccessCommand"), "CommandString.xml"));
            LoadJobLog(Path.Combine(xml, "PrinterMeta"));
        }

        private void LoadCommands(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            var doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlElement property in doc.SelectNodes("Commands/Property"))
            {
                XmlNode value = property.SelectSingleNode("Value");
                string text = value == null ? string.Empty : value.InnerText.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                if (string.IsNullOrEmpty(text) || !text.StartsWith("@PJL", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                var pattern = new StringBuilder("^");
                int literal = 0;
                string[] parts = Regex.Split(text, @"(\{\d+[^}]*\})");
                for (int i = 0; i < parts.Length; i++)
                {
                    if (i % 2 == 1)
                    {
                        pattern.Append("(?<a").Append(Regex.Match(parts[i], @"\d+").Value).Append(">.*?)");
                    }
                    else
                    {
                        string part = parts[i].Replace("{{", "{").Replace("}}", "}");
                        literal += part.Length;
                        pattern.Append(Regex.Escape(part));
                    }
                }
                pattern.Append("(?<rest>\"[^\\r\\n]*\")?\\s*$");
                templates.Add(new Template
                {
                    Name = property.GetAttribute("Name").ToLowerInvariant(),
                    Pattern = new Regex(pattern.ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant),
                    Literal = literal
                });
            }
        }

        private void LoadJobLog(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*.xml"))
            {
                var doc = new XmlDocument();
                try
                {
                    doc.Load(file);
                }
                catch (XmlException)
                {
                    continue;
                }
                var node = (XmlElement)doc.SelectSingleNode("//PrinterJobLog");
                if (node == null)
                {
                    continue;
                }
                foreach (XmlElement pjl in node.SelectNodes("PJL"))
                {
                    jobLogCommands.Add(pjl.GetAttribute("Value").Trim());
                }
                var returnValue = (XmlElement)node.SelectSingleNode("ReturnValue");
                if (returnValue != null)
                {
                    logStart = returnValue.GetAttribute("Start");
                    logEnd = returnValue.GetAttribute("End");
                    logCount = returnValue.GetAttribute("Count");
                    logMatching = returnValue.GetAttribute("Matching");
                }
                return;
            }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Accept) { IsBackground = true, Name = "PrinterStandIn.Pjl" };
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
            thread.Join(2000);
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                new Thread(() => Serve(client)) { IsBackground = true, Name = "PrinterStandIn.PjlClient" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            var buffer = new List<byte>();
            var replies = new List<byte>();
            bool lastText = true;
            var job = new Job { Host = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString() };
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] chunk = new byte[4096];
                while (true)
                {
                    while (Next(buffer, replies, ref lastText, job))
                    {
                    }
                    if (replies.Count > 0)
                    {
                        // A reply of exactly n*256 bytes would leave the ComApi PJL reader waiting for a shorter chunk.
                        if (replies.Count % ReadBuffer == 0 && lastText)
                        {
                            replies.InsertRange(replies.Count - 1, new byte[] { 13, 10 });
                        }
                        stream.Write(replies.ToArray(), 0, replies.Count);
                        replies.Clear();
                    }
                    int read = stream.Read(chunk, 0, chunk.Length);
                    if (read <= 0)
                    {
                        break;
                    }
                    buffer.AddRange(chunk.Take(read));
                }
            }
            catch (Exception)
            {
                // connection closed by the server or the stand-in
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
                // A job whose end did not come before the connection closed is printed all the same.
                Printed(job);
            }
        }

        /// <summary>
        /// Takes one item (UEL, empty line, command line with its data, or print data) off the buffer and answers it.
        /// False when the buffer holds no complete item.
        /// </summary>
        private bool Next(List<byte> buffer, List<byte> replies, ref bool lastText, Job job)
        {
            if (job.InData)
            {
                // Print data runs to the next UEL; what may be the start of one stays in the buffer.
                int length = 0;
                while (length + Uel.Length <= buffer.Count && (buffer[length] != Uel[0] || !buffer.GetRange(length, Uel.Length).SequenceEqual(Uel)))
                {
                    // Every 0x0C byte in the raw print data counts as a page, even one inside
                    // binary image or font data, whereas a real printer counts the pages it
                    // renders.
                    job.Pages += buffer[length++] == '\f' ? 1 : 0;
                }
                int uel = length + Uel.Length <= buffer.Count ? length : -1;
                job.Data |= length > 0;
                buffer.RemoveRange(0, length);
                if (uel < 0)
                {
                    return false;
                }
                job.InData = false;
                if (!job.Open)
                {
                    Printed(job);
                }
                return true;
            }
            if (buffer.Count >= Uel.Length && buffer.Take(Uel.Length).SequenceEqual(Uel))
            {
                buffer.RemoveRange(0, Uel.Length);
                return true;
            }
            if (buffer.Count > 0 && (buffer[0] == '\r' || buffer[0] == '\n' || buffer[0] == ' '))
            {
                buffer.RemoveAt(0);
                return true;
            }
            int newline = buffer.IndexOf((byte)'\n');
            int escape = buffer.IndexOf(Uel[0]);
            bool endsAtUel = escape > 0 && (newline < 0 || escape < newline);
            if (buffer.Count == 0 || (newline < 0 && !endsAtUel))
            {
                return false;
            }
            int lineEnd = endsAtUel ? escape : newline;
            string line = Encoding.UTF8.GetString(buffer.GetRange(0, lineEnd).ToArray()).TrimEnd('\r');
            Template template = null;
            Match match = null;
            foreach (Template t in templates)
            {
                Match m = t.Pattern.Match(line);
                if (m.Success && (template == null || t.Literal > template.Literal))
                {
                    template = t;
                    match = m;
                }
            }
            int dataLength = DataLength(template, match, line);
            int start = endsAtUel ? lineEnd : lineEnd + 1;
            if (buffer.Count < start + dataLength)
            {
                return false;
            }
            byte[] data = buffer.GetRange(start, dataLength).ToArray();
            buffer.RemoveRange(0, start + dataLength);
            byte[] reply;
            lock (state)
            {
                reply = template != null ? Named(template.Name, match, line, data) : JobLine(line, job) ? null : Standard(line, data);
            }
            if (reply != null)
            {
                replies.AddRange(reply);
                lastText = template == null || !BinaryReplies.Contains(template.Name);
            }
            return true;
        }

        private static int DataLength(Template template, Match match, string line)
        {
            if (template == null)
            {
                return Regex.IsMatch(line, @"^@PJL\s+FSDOWNLOAD", RegexOptions.IgnoreCase) ? Arg(line, "SIZE", 0) : 0;
            }
            switch (template.Name)
            {
                case "setnampinlistcommand":
                case "deletenampinlistcommand":
                case "setnamepwlist":
                case "deletenamepwlist":
                case "checkpassword":
                case "getfsdownload":
                    int length;
                    return int.TryParse(match.Groups["a0"].Value.Trim(), out length) ? length : 0;
                default:
                    return 0;
            }
        }

        private static int Arg(string line, string name, int otherwise)
        {
            Match m = Regex.Match(line, @"\b" + name + @"\s*=\s*""?(\d+)", RegexOptions.IgnoreCase);
            return m.Success ? int.Parse(m.Groups[1].Value) : otherwise;
        }

        private static string StringArg(string line, string name)
        {
            Match m = Regex.Match(line, @"\b" + name + @"\s*=\s*(""[^""]*""|\S+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : string.Empty;
        }

        private static byte[] Reply(string echo, IEnumerable<string> lines)
        {
            var text = new StringBuilder(echo).Append("\r\n");
            foreach (string line in lines)
            {
                text.Append(line).Append("\r\n");
            }
            return Encoding.UTF8.GetBytes(text.Append('\f').ToString());
        }

        private static byte[] Reply(string echo, params string[] lines)
        {
            return Reply(echo, (IEnumerable<string>)lines);
        }

        /// <summary>
        /// A command of CommandString.xml; null when the command has no answer (ComApi sends those without
        /// waiting for one).
        /// </summary>
        private byte[] Named(string name, Match match, string line, byte[] data)
        {
            string a0 = match.Groups["a0"].Value.Trim().Trim('"');
            string[] fixedWrite = FixedWrites.FirstOrDefault(w => w[0] == name);
            if (fixedWrite != null)
            {
                state.Variables[fixedWrite[1]] = fixedWrite[2];
                return null;
            }
            Match list = ListCommand.Match(name);
            if (list.Success)
            {
                return ListEntry(list.Groups[1].Value, list.Groups[2].Value, list.Groups[3].Value, a0, match.Groups["rest"].Value, line);
            }
            foreach (string job in jobLogCommands)
            {
                if (line.StartsWith(job, StringComparison.OrdinalIgnoreCase))
                {
                    return JobLog(line, line.Substring(job.Length).Trim());
                }
            }
            switch (name)
            {
                case "getkakinversioncommand":
                    return Reply(line, state.KakinVersion);
                case "getvelrotrosystemcommand":
                    return Reply(line, state.Systems.Select(p => p.Key + "=" + p.Value));
                case "getkakinlogallcommand":
                    return JobLog(line, string.Empty);
                case "getkakinentitylogallcommand":
                case "pjldefaultcommand":
                case "pjldinquirecommand":
                case "getfsdirlist":
                case "getfsupload":
                case "getfsdownload":
                case "deletefile":
                    return Standard(line, data);
                case "restart":
                    state.RebootCount++;
                    state.BootTime = DateTime.Now;
                    return null;
                case "checkpassword":
                    // 0x01 0x01, the length, then the password in byte pairs (what AccessControl sends)
                    bool right = data.Length > 3 && data[0] == 1 && data[1] == 1 && data[2] == data.Length - 3
                        && PairDecode(data.Skip(3).ToArray()) == state.AdminPassword;
                    return Encoding.UTF8.GetBytes(line + "\r\n").Concat(right ? new byte[] { 1, 1 } : new byte[] { 0, 0 }).Concat(new byte[] { 12 }).ToArray();
                case "getnampinlistcommand":
                    return PairReply(line, state.NamePins.Select(p => p.Key + "\t" + p.Value + "\r\n"));
                case "getnamepwlist":
                    return PairReply(line, state.NamePasswords.Select(p => p.Key + "\t" + p.Value + "\r\n"));
                case "setnampinlistcommand":
                    return SetPairs(line, state.NamePins, data, false);
                case "setnamepwlist":
                    return SetPairs(line, state.NamePasswords, data, false);
                case "deletenampinlistcommand":
                    return SetPairs(line, state.NamePins, data, true);
                case "deletenamepwlist":
                    return SetPairs(line, state.NamePasswords, data, true);
                case "resetnampinlistcommand":
                    state.NamePins.Clear();
                    return Reply(line, "PASSED");
                case "resetnamepwlist":
                    state.NamePasswords.Clear();
                    return Reply(line, "PASSED");
            }
            if (name.StartsWith("set"))
            {
                state.Variables[Key(name.Substring(3))] = a0;
                return null;
            }
            if (name.StartsWith("get"))
            {
                string value;
                return Reply(line, state.Variables.TryGetValue(Key(name.Substring(3)), out value) ? value : "FAILED");
            }
            return null;
        }

        private static string Key(string name)
        {
            return (name.EndsWith("command") ? name.Substring(0, name.Length - 7) : name).ToUpperInvariant();
        }

        /// <summary>
        /// PIN and card-authentication lists: add, delete and set attributes ("A=B C=D" after the name) answer
        /// PASSED/FAILED; list ("\tID" lines), attributes ("NAME=VALUE" lines), possible attributes.
        /// </summary>
        private byte[] ListEntry(string verb, string kind, string what, string id, string rest, string line)
        {
            string listName = kind == "pin" ? "PIN" : kind.Substring(4).Replace("loginame", "loginname").ToUpperInvariant();
            Dictionary<string, DeviceEntry> entries = state.Lists[listName];
            DeviceEntry entry;
            entries.TryGetValue(id, out entry);
            if (what == "possibleattribute")
            {
                return Reply(line, state.PossibleAttributes.SelectMany(p => new[] { p.Key + "=" + p.Value[0] + " [" + p.Value.Length + " ENUMERATED]" }
                    .Concat(p.Value.Select(v => "\t" + v))));
            }
            switch (verb)
            {
                case "add":
                    string max;
                    int limit = state.Variables.TryGetValue(listName == "PIN" ? "PINMAXCOUNT" : "CAPM" + listName + "MAXCOUNT", out max) ? int.Parse(max) : int.MaxValue;
                    if (entry != null || id.Length == 0 || entries.Count >= limit)
                    {
                        return Reply(line, "FAILED");
                    }
                    entry = new DeviceEntry();
                    foreach (KeyValuePair<string, string[]> p in state.PossibleAttributes)
                    {
                        entry.Attributes[p.Key] = p.Value[0];
                    }
                    entries[id] = entry;
                    return Reply(line, "PASSED");
                case "delete":
                    // The list's all-entries name (PIN 0, AllLoginNames, AllApplications, AllUrls, AllHostNames) empties it.
                    if (entry == null && (listName == "PIN" ? id == "0" : id.StartsWith("All", StringComparison.Ordinal)))
                    {
                        entries.Clear();
                        return Reply(line, "PASSED");
                    }
                    return Reply(line, entries.Remove(id) ? "PASSED" : "FAILED");
                case "getall":
                    return Reply(line, entries.Keys.Select(k => "\t" + k));
                case "get":
                    return entry == null ? Reply(line, "FAILED") : Reply(line, entry.Attributes.Select(a => a.Key + "=" + a.Value));
                default:
                    if (entry != null)
                    {
                        foreach (Match a in Regex.Matches(rest.Trim('"'), @"(\w+)\s*=\s*(\w+)"))
                        {
                            string[] allowed;
                            if (state.PossibleAttributes.TryGetValue(a.Groups[1].Value, out allowed) && allowed.Contains(a.Groups[2].Value.ToUpperInvariant()))
                            {
                                entry.Attributes[a.Groups[1].Value.ToUpperInvariant()] = a.Groups[2].Value.ToUpperInvariant();
                            }
                        }
                    }
                    return Reply(line, entry != null ? "PASSED" : "FAILED");
            }
        }

        /// <summary>
        /// The job log from the given LOGID on (empty: the jobs not read out yet). A full page ends with the
        /// next LOGID (Matching) and CONTINUED; the last page marks every job up to it as read out.
        /// </summary>
        private byte[] JobLog(string line, string from)
        {
            int first;
            IEnumerable<Dictionary<string, string>> jobs = int.TryParse(from, out first)
                ? state.Jobs.Where(j => int.Parse(j["LOGID"]) >= first)
                : state.Jobs.Skip(state.Delivered);
            List<Dictionary<string, string>> all = jobs.ToList();
            List<Dictionary<string, string>> page = all.Take(JobLogPageSize).ToList();
            var lines = new List<string> { logCount + "=" + page.Count };
            foreach (Dictionary<string, string> job in page)
            {
                if (!string.IsNullOrEmpty(logStart))
                {
                    lines.Add(logStart);
                }
                // A table field (rows of tab-separated cells) goes out as "NAME [lines]", its title row and its rows.
                lines.AddRange(job.Select(f => f.Value.Contains("\t") ? f.Key + " [" + f.Value.Split('\n').Length + "]\r\n" + f.Value.Replace("\n", "\r\n") : f.Key + "=" + f.Value));
                lines.Add(logEnd);
            }
            if (all.Count > page.Count)
            {
                lines.Add(logMatching + "=" + all[page.Count]["LOGID"]);
                lines.Add("CONTINUED");
            }
            else if (page.Count > 0)
            {
                state.Delivered = state.Jobs.IndexOf(page[page.Count - 1]) + 1;
            }
            return Reply(line, lines);
        }

        /// <summary>
        /// Adds (or with delete removes) the name/value pairs that the data carries; the answer lists the
        /// pairs that failed after FAILED, or PASSED.
        /// </summary>
        private byte[] SetPairs(string line, List<KeyValuePair<string, string>> pairs, byte[] data, bool delete)
        {
            string max;
            int limit = state.Variables.TryGetValue("KAKINNUMMAXNAME", out max) ? int.Parse(max) : int.MaxValue;
            var failed = new List<string>();
            foreach (string item in PairDecode(data).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = item.Split('\t');
                int index = pairs.FindIndex(p => p.Key == fields[0]);
                if (fields.Length != 2 || (delete && index < 0) || (!delete && index < 0 && pairs.Count >= limit))
                {
                    failed.Add(item + "\r\n");
                }
                else if (delete)
                {
                    pairs.RemoveAt(index);
                }
                else if (index >= 0)
                {
                    pairs[index] = new KeyValuePair<string, string>(fields[0], fields[1]);
                }
                else
                {
                    pairs.Add(new KeyValuePair<string, string>(fields[0], fields[1]));
                }
            }
            return PairReply(line, failed.Count == 0 ? new[] { "PASSED\r\n" } : new[] { "FAILED\r\n" }.Concat(failed));
        }

        private static string PairDecode(byte[] data)
        {
            var plain = new byte[data.Length / 2];
            for (int i = 0; i < plain.Length; i++)
            {
                plain[i] = (byte)(data[2 * i] ^ data[2 * i + 1]);
            }
            return Encoding.UTF8.GetString(plain);
        }

        /// <summary>
        /// Echo line, then the text in byte pairs, then the form feed. Pad bytes avoid 0x00, 0xFF and a form
        /// feed anywhere inside the data.
        /// </summary>
        private static byte[] PairReply(string line, IEnumerable<string> text)
        {
            var reply = new List<byte>(Encoding.UTF8.GetBytes(line + "\r\n"));
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                var pad = new byte[1];
                foreach (byte b in Encoding.UTF8.GetBytes(string.Concat(text)))
                {
                    do
                    {
                        random.GetBytes(pad);
                    }
                    while (pad[0] == 0x00 || pad[0] == 0xFF || pad[0] == 0x0C || (pad[0] ^ b) == 0x0C);
                    reply.Add(pad[0]);
                    reply.Add((byte)(pad[0] ^ b));
                }
            }
            reply.Add(12);
            return reply.ToArray();
        }

        /// <summary>
        /// The lines of a print job: JOB opens it (NAME is its job name), SET sets its variables until it ends, ENTER
        /// starts its data, EOJ ends it. False for any other line.
        /// </summary>
        private bool JobLine(string line, Job job)
        {
            Match m = Regex.Match(line, @"^@PJL\s+(JOB|EOJ|ENTER|SET)\b\s*(.*)$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                return false;
            }
            string args = m.Groups[2].Value.Trim();
            switch (m.Groups[1].Value.ToUpperInvariant())
            {
                case "JOB":
                    Printed(job);
                    job.Open = true;
                    // Only NAME is read; START, END and PASSWORD, which standard PJL JOB accepts,
                    // are ignored, so a page range does not change the pages counted for the job.
                    job.Variables["JOBNAME"] = StringArg(args, "NAME").Trim('"');
                    return true;
                case "EOJ":
                    Printed(job);
                    return true;
                case "ENTER":
                    job.InData = true;
                    return true;
                default:
                    // The "LPARM : language" prefix is dropped, so a language-specific variable
                    // shares its name and slot with a general one; standard PJL keeps LPARM
                    // variables per printer language.
                    Match assignment = Regex.Match(args, @"^(?:LPARM\s*:\s*\w+\s+)?([^=\s]+)\s*=\s*(.*)$");
                    if (assignment.Success)
                    {
                        job.Variables[assignment.Groups[1].Value] = assignment.Groups[2].Value.Trim().Trim('"');
                    }
                    return true;
            }
        }

        /// <summary>
        /// Adds the job to the job log if it had data (pages: its form feeds, at least one; colour unless RENDERMODE is
        /// GRAYSCALE; DUPLEX and PAPER as the job or the device's defaults set them), then starts the next one.
        /// </summary>
        private void Printed(Job job)
        {
            lock (state)
            {
                Func<string, string> value = name =>
                {
                    string v;
                    return job.Variables.TryGetValue(name, out v) || state.Variables.TryGetValue(name, out v) ? v : null;
                };
                if (job.Data)
                {
                    string jobName = value("JOBNAME");
                    state.PrintJob(value("USERNAME") ?? string.Empty, null, Math.Max(1, job.Pages),
                        state.Color && !"GRAYSCALE".Equals(value("RENDERMODE"), StringComparison.OrdinalIgnoreCase), value("PAPER") ?? "A4",
                        "ON".Equals(value("DUPLEX"), StringComparison.OrdinalIgnoreCase), string.IsNullOrEmpty(jobName) ? "Document" : jobName, job.Host);
                }
            }
            job.Variables.Clear();
            job.Open = job.InData = job.Data = false;
            job.Pages = 0;
        }

        /// <summary>
        /// Standard PJL: ECHO, INFO ID/STATUS/CONFIG, INQUIRE/DINQUIRE, DEFAULT, FSDIRLIST/FSUPLOAD/
        /// FSDOWNLOAD/FSDELETE/FSMKDIR, and the job-log commands; other commands pass.
        /// </summary>
        private byte[] Standard(string line, byte[] data)
        {
            foreach (string job in jobLogCommands)
            {
                if (line.StartsWith(job, StringComparison.OrdinalIgnoreCase))
                {
                    return JobLog(line, line.Substring(job.Length).Trim());
                }
            }
            Match m = Regex.Match(line, @"^@PJL\s+(\w+)\s*(.*)$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                return null;
            }
            string command = m.Groups[1].Value.ToUpperInvariant();
            string args = m.Groups[2].Value.Trim();
            string value;
            switch (command)
            {
                case "ECHO":
                    return Reply(line);
                case "INFO":
                    switch (args.ToUpperInvariant())
                    {
                        case "ID":
                            return Reply(line, "\"" + state.Manufacturer + " " + state.Model + "\"");
                        case "STATUS":
                            return Reply(line, "CODE=" + state.StatusCodes().Split(',')[0], "DISPLAY=\"" + state.StatusText() + "\"", "ONLINE=" + (state.CoverOpen ? "FALSE" : "TRUE"));
                        case "CONFIG":
                            // Fixed answer of 256 MB, duplex and PCL alone, whatever the device
                            // state holds; a standard PJL printer reports its own installed
                            // memory, options and languages.
                            return Reply(line, "MEMORY=" + 256 * 1024 * 1024, "DUPLEX", "LANGUAGES [1 ENUMERATED]", "\tPCL");
                        case "PAGECOUNT":
                            return Reply(line, "PAGECOUNT=" + state.TotalPages);
                        default:
                            return Reply(line, "?");
                    }
                // INQUIRE and DINQUIRE read the same device variables, so a SET inside the open
                // job (kept in the job's own variables) is not seen; in standard PJL, INQUIRE
                // gives the current value, which SET changes, and DINQUIRE gives the default.
                case "INQUIRE":
                case "DINQUIRE":
                    if (args.Equals("PRINTERSERIALNUMBER", StringComparison.OrdinalIgnoreCase))
                    {
                        return Reply(line, state.SerialNumber);
                    }
                    return Reply(line, state.Variables.TryGetValue(args, out value) ? value : "?");
                case "DEFAULT":
                    // The same LPARM dropping applies as for SET, and the value here keeps any
                    // quotes, where SET trims them.
                    Match assignment = Regex.Match(args, @"^(?:LPARM\s*:\s*\w+\s+)?([^=\s]+)\s*=\s*(.*)$");
                    if (assignment.Success)
                    {
                        state.Variables[assignment.Groups[1].Value] = assignment.Groups[2].Value.Trim();
                    }
                    return null;
                case "FSDIRLIST":
                    return DirList(line, StringArg(args, "NAME"), Arg(args, "ENTRY", 1), Arg(args, "COUNT", int.MaxValue));
                case "FSUPLOAD":
                    byte[] file;
                    if (!state.Files.TryGetValue(FsPath(StringArg(args, "NAME")), out file))
                    {
                        return Reply(line, "FILEERROR=3");
                    }
                    int offset = Math.Min(Arg(args, "OFFSET", 0), file.Length);
                    // The file's bytes are decoded as UTF-8 and sent as a text line followed by CR
                    // LF, so bytes that are not valid UTF-8 come back changed; standard PJL
                    // FSUPLOAD returns the raw bytes.
                    int size = Math.Min(Arg(args, "SIZE", file.Length), file.Length - offset);
                    return Reply(line, Encoding.UTF8.GetString(file, offset, size));
                case "FSDOWNLOAD":
                    state.Files[FsPath(StringArg(args, "NAME"))] = data;
                    return null;
                case "FSDELETE":
                    // Only a file entry is removed; a folder held in Directories stays, while
                    // standard PJL FSDELETE also deletes an empty directory.
                    state.Files.Remove(FsPath(StringArg(args, "NAME")));
                    return null;
                // FSMKDIR and RESET end here with no effect: no folder is made and the open job's
                // SET values stay, while in standard PJL, FSMKDIR creates the directory and RESET
                // returns the current environment to its defaults.
                default:
                    return null;
            }
        }

        private static string FsPath(string name)
        {
            return name.Trim().Trim('"').Replace('/', '\\').Replace("\\\\", "\\").TrimEnd('\\');
        }

        /// <summary>
        /// Entries of a folder as NAME=DIR or NAME=size, from the 1-based ENTRY ("." and ".." first).
        /// </summary>
        private byte[] DirList(string line, string name, int entry, int count)
        {
            string folder = FsPath(name);
            var children = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string path in state.Directories.Concat(state.Files.Keys))
            {
                if (path.Length > folder.Length + 1 && path.StartsWith(folder + "\\", StringComparison.OrdinalIgnoreCase))
                {
                    string child = path.Substring(folder.Length + 1);
                    int slash = child.IndexOf('\\');
                    byte[] content;
                    children[slash < 0 ? child : child.Substring(0, slash)] =
                        slash < 0 && state.Files.TryGetValue(path, out content) ? content.Length.ToString() : "DIR";
                }
            }
            if (!state.Directories.Contains(folder) && children.Count == 0)
            {
                return Reply(line, "FILEERROR=3");
            }
            // Entries go out as NAME=DIR and NAME=size, whereas standard PJL FSDIRLIST writes
            // "NAME TYPE=DIR" and "NAME TYPE=FILE SIZE=n".
            var lines = new[] { ".=DIR", "..=DIR" }.Concat(children.Select(c => c.Key + "=" + c.Value));
            return Reply(line, lines.Skip(Math.Max(0, entry - 1)).Take(count));
        }
    }
}
