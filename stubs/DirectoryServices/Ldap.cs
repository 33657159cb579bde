// Stand-in for Windows' ADSI plumbing under System.DirectoryServices (see DirectoryServices.csproj):
// paths, binds, the schema's value types and paged searches, over Mono's Novell.Directory.Ldap.
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Novell.Directory.Ldap;
using Novell.Directory.Ldap.Asn1;

namespace System.DirectoryServices
{
    /// <summary>The parts of an ADsPath: LDAP://[host[:port]/]dn, where RootDSE and an empty dn are special.</summary>
    internal class AdsPath
    {
        public string Host;
        public int Port = 389;
        public string Dn = string.Empty;
        public bool IsRootDse;

        public static AdsPath Parse(string path)
        {
            var p = new AdsPath();
            string rest = path ?? string.Empty;
            int scheme = rest.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0) rest = rest.Substring(scheme + 3);
            int slash = rest.IndexOf('/');
            string first = slash >= 0 ? rest.Substring(0, slash) : rest;
            if (slash < 0 && (first.Contains("=") || first.Equals("RootDSE", StringComparison.OrdinalIgnoreCase)))
            {
                p.Dn = first;
            }
            else
            {
                p.Host = first;
                p.Dn = slash >= 0 ? rest.Substring(slash + 1) : string.Empty;
            }
            if (!string.IsNullOrEmpty(p.Host) && p.Host.Contains(":"))
            {
                p.Port = int.Parse(p.Host.Substring(p.Host.IndexOf(':') + 1), CultureInfo.InvariantCulture);
                p.Host = p.Host.Substring(0, p.Host.IndexOf(':'));
            }
            if (p.Dn.Equals("RootDSE", StringComparison.OrdinalIgnoreCase))
            {
                p.IsRootDse = true;
                p.Dn = string.Empty;
            }
            return p;
        }
    }

    internal class SchemaAttribute
    {
        public string Syntax;
    }

    internal static class Ldap
    {
        public const string PagedResultsOid = "1.2.840.113556.1.4.319";
        public const string ShowDeletedOid = "1.2.840.113556.1.4.417";
        public const string TreeDeleteOid = "1.2.840.113556.1.4.805";

        /// <summary>The controller and account that stand for this machine's domain membership (App.config).</summary>
        public static string DefaultServer { get { return ConfigurationManager.AppSettings["DirectoryServer"]; } }
        public static string DefaultUser { get { return ConfigurationManager.AppSettings["DirectoryUser"]; } }
        public static string DefaultPassword { get { return ConfigurationManager.AppSettings["DirectoryPassword"]; } }

        private static readonly Dictionary<string, Dictionary<string, SchemaAttribute>> schemas = new Dictionary<string, Dictionary<string, SchemaAttribute>>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, string> namingContexts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly object sync = new object();
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>The DNS name of the machine's domain, read from the configured controller.</summary>
        public static string CurrentDomainDnsName()
        {
            return DnToDnsName(DefaultNamingContext(DefaultServer, 389, DefaultUser, DefaultPassword));
        }

        public static string DnToDnsName(string dn)
        {
            return string.Join(".", dn.Split(',').Select(p => p.Trim()).Where(p => p.StartsWith("DC=", StringComparison.OrdinalIgnoreCase)).Select(p => p.Substring(3)));
        }

        /// <summary>
        /// Picks the host and credentials a path binds with: no server, or the domain's own DNS
        /// name, means the configured controller; no user name means the machine's account.
        /// </summary>
        public static void Resolve(AdsPath path, string user, string password, out string host, out string bindUser, out string bindPassword)
        {
            host = path.Host;
            if (string.IsNullOrEmpty(host))
            {
                host = DefaultServer;
            }
            else if (!host.Equals(DefaultServer, StringComparison.OrdinalIgnoreCase))
            {
                string domain = null;
                try { domain = CurrentDomainDnsName(); } catch { }
                if (host.Equals(domain, StringComparison.OrdinalIgnoreCase)) host = DefaultServer;
            }
            bindUser = string.IsNullOrEmpty(user) ? DefaultUser : user;
            bindPassword = string.IsNullOrEmpty(user) ? DefaultPassword : password;
        }

        /// <summary>A bound connection. Its finalizer is turned off, as it throws on some connections and ends the process: Close disconnects it.</summary>
        public static LdapConnection Connect(string host, int port, string user, string password)
        {
            var conn = new LdapConnection();
            GC.SuppressFinalize(conn);
            try
            {
                conn.Connect(host, port);
                // A simple bind with the name and password as given; DirectoryEntry on Windows
                // binds with Negotiate (AuthenticationTypes.Secure) by default.
                conn.Bind(3, user ?? string.Empty, password ?? string.Empty);
            }
            catch (LdapException ex)
            {
                Close(conn);
                throw Error(ex);
            }
            catch (Exception ex)
            {
                Close(conn);
                throw new COMException("The server is not operational. " + ex.Message, unchecked((int)0x8007203A));
            }
            return conn;
        }

        /// <summary>
        /// Disconnects. The library's Disconnect closes the stream under its reader thread and aborts that thread,
        /// which Mono answers with an exception on the reader that ends the process, or a runtime abort. So the
        /// socket is shut down first: the reader meets the end of its stream, closes the connection itself and
        /// ends, and Disconnect then has nothing left to close.
        /// </summary>
        public static void Close(LdapConnection conn)
        {
            object inner = typeof(LdapConnection).GetField("conn", Private).GetValue(conn);
            var socket = (TcpClient)inner.GetType().GetField("socket", Private).GetValue(inner);
            var reader = (Thread)inner.GetType().GetField("reader", Private).GetValue(inner);
            if (socket != null && reader != null)
            {
                try { socket.Client?.Shutdown(SocketShutdown.Both); } catch (ObjectDisposedException) { } catch (SocketException) { }
                reader.Join(5000);
            }
            try { conn.Disconnect(); } catch { }
        }

        public static Exception Error(LdapException ex)
        {
            string text = string.IsNullOrEmpty(ex.LdapErrorMessage) ? ex.Message : ex.Message + " " + ex.LdapErrorMessage;
            if (ex.ResultCode == LdapException.INVALID_CREDENTIALS) text = "The user name or password is incorrect. " + text;
            if (ex.ResultCode == LdapException.CONNECT_ERROR) text = "The server is not operational. " + text;
            return new COMException(text.Trim(), unchecked((int)0x80072000) + ex.ResultCode);
        }

        public static string DefaultNamingContext(string host, int port, string user, string password)
        {
            string key = host + ":" + port;
            lock (sync)
            {
                string dn;
                if (namingContexts.TryGetValue(key, out dn)) return dn;
            }
            var conn = Connect(host, port, user, password);
            try
            {
                var root = conn.Read(string.Empty, new[] { "defaultNamingContext", "schemaNamingContext" });
                string dn = root.getAttribute("defaultNamingContext").StringValue;
                lock (sync) namingContexts[key] = dn;
                return dn;
            }
            finally { Close(conn); }
        }

        /// <summary>The attribute types of the server's schema, read once: the value type of each attribute.</summary>
        public static Dictionary<string, SchemaAttribute> Schema(LdapConnection conn)
        {
            string key = conn.Host + ":" + conn.Port;
            lock (sync)
            {
                Dictionary<string, SchemaAttribute> found;
                if (schemas.TryGetValue(key, out found)) return found;
            }
            var schema = new Dictionary<string, SchemaAttribute>(StringComparer.OrdinalIgnoreCase);
            string schemaDn = conn.Read(string.Empty, new[] { "schemaNamingContext" }).getAttribute("schemaNamingContext").StringValue;
            foreach (var e in Search(conn, schemaDn, LdapConnection.SCOPE_ONE, "(objectClass=attributeSchema)", new[] { "lDAPDisplayName", "attributeSyntax" }, false, 1000, false, 0))
            {
                var name = e.getAttribute("lDAPDisplayName");
                var syntax = e.getAttribute("attributeSyntax");
                if (name == null || syntax == null) continue;
                schema[name.StringValue] = new SchemaAttribute { Syntax = syntax.StringValue };
            }
            lock (sync) schemas[key] = schema;
            return schema;
        }

        /// <summary>Values typed as ADSI gives them: Integer as int, Large Integer as long, octet strings and SIDs as byte[], Boolean as bool, times as DateTime.</summary>
        public static object[] TypedValues(Dictionary<string, SchemaAttribute> schema, LdapAttribute attr)
        {
            SchemaAttribute type;
            string syntax = schema.TryGetValue(attr.Name, out type) ? type.Syntax : null;
            switch (syntax)
            {
                case "2.5.5.9":
                    return attr.StringValueArray.Select(v => (object)unchecked((int)long.Parse(v, CultureInfo.InvariantCulture))).ToArray();
                case "2.5.5.16":
                    // Large Integer gives long here in entry properties as well as in search
                    // results; on Windows, DirectoryEntry.Properties gives a COM large-integer
                    // object, and only search results give long.
                    return attr.StringValueArray.Select(v => (object)long.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                case "2.5.5.8":
                    return attr.StringValueArray.Select(v => (object)(v == "TRUE")).ToArray();
                case "2.5.5.10":
                case "2.5.5.15":
                case "2.5.5.17":
                    return attr.ByteValueArray.Select(v => (object)ToBytes(v)).ToArray();
                case "2.5.5.11":
                    return attr.StringValueArray.Select(v => (object)ParseTime(v)).ToArray();
                default:
                    return attr.StringValueArray.Cast<object>().ToArray();
            }
        }

        public static DateTime ParseTime(string v)
        {
            string digits = v.TrimEnd('Z');
            if (digits.Contains(".")) digits = digits.Substring(0, digits.IndexOf('.'));
            string format = digits.Length == 12 ? "yyMMddHHmmss" : "yyyyMMddHHmmss";
            return DateTime.SpecifyKind(DateTime.ParseExact(digits, format, CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }

        public static byte[] ToBytes(sbyte[] v)
        {
            var b = new byte[v.Length];
            Buffer.BlockCopy(v, 0, b, 0, v.Length);
            return b;
        }

        public static sbyte[] ToSBytes(byte[] v)
        {
            var b = new sbyte[v.Length];
            Buffer.BlockCopy(v, 0, b, 0, v.Length);
            return b;
        }

        /// <summary>One value as the directory takes it.</summary>
        public static sbyte[] ToLdapValue(object value)
        {
            if (value is byte[]) return ToSBytes((byte[])value);
            if (value is bool) return ToSBytes(Encoding.UTF8.GetBytes((bool)value ? "TRUE" : "FALSE"));
            if (value is DateTime) return ToSBytes(Encoding.UTF8.GetBytes(((DateTime)value).ToUniversalTime().ToString("yyyyMMddHHmmss.0Z", CultureInfo.InvariantCulture)));
            if (value is Guid) return ToSBytes(((Guid)value).ToByteArray());
            return ToSBytes(Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture)));
        }

        /// <summary>ADSI takes a filter without its outer parentheses and (!attr=value) without inner ones; the LDAP parser does not.</summary>
        public static string NormalizeFilter(string filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return "(objectClass=*)";
            filter = filter.Trim();
            if (!filter.StartsWith("(", StringComparison.Ordinal)) filter = "(" + filter + ")";
            return Regex.Replace(filter, @"\(!(?!\()([^()]*)\)", "(!($1))");
        }

        /// <summary>Searches with the paged-results control when pageSize is set, so that every page is fetched.</summary>
        public static IEnumerable<LdapEntry> Search(LdapConnection conn, string baseDn, int scope, string filter, string[] attrs, bool typesOnly, int pageSize, bool tombstone, int sizeLimit)
        {
            sbyte[] cookie = new sbyte[0];
            int count = 0;
            do
            {
                var controls = new List<LdapControl>();
                if (pageSize > 0)
                {
                    var value = new Asn1Sequence(2);
                    value.add(new Asn1Integer(pageSize));
                    value.add(new Asn1OctetString(cookie));
                    controls.Add(new LdapControl(PagedResultsOid, false, value.getEncoding(new LBEREncoder())));
                }
                if (tombstone) controls.Add(new LdapControl(ShowDeletedOid, true, null));
                // Referrals are not followed and are dropped below, so entries they point to never
                // appear, unlike DirectorySearcher, whose default chases external referrals.
                var cons = new LdapSearchConstraints { MaxResults = sizeLimit, ReferralFollowing = false, BatchSize = 0 };
                if (controls.Count > 0) cons.setControls(controls.ToArray());
                LdapSearchResults results;
                try
                {
                    results = conn.Search(baseDn, scope, NormalizeFilter(filter), attrs, typesOnly, cons);
                }
                catch (LdapException ex) { throw Error(ex); }
                var page = new List<LdapEntry>();
                while (true)
                {
                    try
                    {
                        if (!results.hasMore()) break;
                        page.Add(results.next());
                    }
                    catch (LdapReferralException) { }
                    catch (LdapException ex)
                    {
                        if (ex.ResultCode == LdapException.SIZE_LIMIT_EXCEEDED) break;
                        throw Error(ex);
                    }
                }
                foreach (var e in page)
                {
                    yield return e;
                    if (sizeLimit > 0 && ++count >= sizeLimit) yield break;
                }
                cookie = new sbyte[0];
                if (pageSize > 0 && results.ResponseControls != null)
                {
                    foreach (var c in results.ResponseControls.Where(c => c.ID == PagedResultsOid))
                    {
                        var seq = (Asn1Sequence)new LBERDecoder().decode(c.getValue());
                        cookie = ((Asn1OctetString)seq.get_Renamed(1)).byteValue();
                    }
                }
            } while (cookie.Length > 0);
        }

        public static int ScopeOf(SearchScope scope)
        {
            return scope == SearchScope.Base ? LdapConnection.SCOPE_BASE : scope == SearchScope.OneLevel ? LdapConnection.SCOPE_ONE : LdapConnection.SCOPE_SUB;
        }
    }
}
