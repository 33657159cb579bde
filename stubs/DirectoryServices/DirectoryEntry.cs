// Stand-in for System.DirectoryServices.DirectoryEntry (see DirectoryServices.csproj): one directory
// object read and written over LDAP, with the members the program calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    public enum SearchScope { Base = 0, OneLevel = 1, Subtree = 2 }

    public class DirectoryEntry : Component
    {
        private string path;
        private PropertyCollection properties;
        private bool isNew;
        private LdapConnection connection;

        public DirectoryEntry() { }

        public DirectoryEntry(string path) { this.path = path; }

        public DirectoryEntry(string path, string username, string password) : this(path)
        {
            Username = username;
            Password = password;
        }

        public string Path
        {
            get { return path; }
            set { path = value; properties = null; }
        }

        public string Username { get; set; }
        public string Password { get; set; }

        internal AdsPath Parsed { get { return AdsPath.Parse(path); } }

        /// <summary>The object's distinguished name; an empty DN in the path names the domain head.</summary>
        internal string Dn
        {
            get
            {
                var p = Parsed;
                if (p.IsRootDse || !string.IsNullOrEmpty(p.Dn)) return p.Dn;
                string host, user, pwd;
                Ldap.Resolve(p, Username, Password, out host, out user, out pwd);
                return Ldap.DefaultNamingContext(host, p.Port, user, pwd);
            }
        }

        internal LdapConnection Connection
        {
            get
            {
                if (connection == null || !connection.Connected)
                {
                    var p = Parsed;
                    string host, user, pwd;
                    Ldap.Resolve(p, Username, Password, out host, out user, out pwd);
                    connection = Ldap.Connect(host, p.Port, user, pwd);
                }
                return connection;
            }
        }

        /// <summary>The path of another object on the same server, for entries this one hands out.</summary>
        internal string PathOf(string dn)
        {
            var p = Parsed;
            return string.IsNullOrEmpty(p.Host) ? "LDAP://" + dn : "LDAP://" + p.Host + (p.Port != 389 ? ":" + p.Port : "") + "/" + dn;
        }

        public string Name
        {
            get
            {
                string dn = Dn;
                int comma = IndexOfUnescaped(dn, ',');
                return comma < 0 ? dn : dn.Substring(0, comma);
            }
        }

        public string SchemaClassName
        {
            get
            {
                var classes = Properties["objectClass"];
                return classes.Count == 0 ? null : classes[classes.Count - 1].ToString();
            }
        }

        /// <summary>Binds and reads the object: it throws when the server, the credentials or the object fail.</summary>
        public object NativeObject
        {
            get
            {
                try
                {
                    Connection.Read(Dn, new[] { "objectClass" });
                }
                catch (LdapException ex) { throw Ldap.Error(ex); }
                // Returns this entry rather than an ADSI COM object, so callers can bind through
                // it but cannot cast it to an ADSI interface.
                return this;
            }
        }

        public PropertyCollection Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new PropertyCollection(this);
                    if (!isNew) Load(null);
                }
                return properties;
            }
        }

        public DirectoryEntries Children { get { return new DirectoryEntries(this); } }

        private void Load(string[] names)
        {
            LdapEntry entry;
            try
            {
                entry = Connection.Read(Dn, names);
            }
            catch (LdapException ex) { throw Ldap.Error(ex); }
            var schema = Parsed.IsRootDse ? new Dictionary<string, SchemaAttribute>() : Ldap.Schema(Connection);
            foreach (LdapAttribute attr in entry.getAttributeSet())
            {
                properties.Loaded(attr.Name, Ldap.TypedValues(schema, attr));
            }
        }

        public void RefreshCache()
        {
            properties = null;
            var unused = Properties;
        }

        public void RefreshCache(string[] propertyNames)
        {
            if (properties == null) properties = new PropertyCollection(this);
            Load(propertyNames);
        }

        /// <summary>Writes what was set: a new object is added with its class, an existing one gets its changed attributes replaced.</summary>
        public void CommitChanges()
        {
            try
            {
                if (isNew)
                {
                    var set = new LdapAttributeSet();
                    foreach (var values in Properties.All.Where(v => v.Count > 0))
                    {
                        var attr = new LdapAttribute(values.PropertyName);
                        foreach (var v in values) attr.addValue(Ldap.ToLdapValue(v));
                        set.Add(attr);
                    }
                    Connection.Add(new LdapEntry(Dn, set));
                    isNew = false;
                    // As ADSI does, the next read of the new object loads it from the server.
                    properties = null;
                    return;
                }
                else if (properties != null)
                {
                    var mods = new List<LdapModification>();
                    foreach (var values in properties.All.Where(v => v.Changed))
                    {
                        var attr = new LdapAttribute(values.PropertyName);
                        foreach (var v in values) attr.addValue(Ldap.ToLdapValue(v));
                        if (values.Count > 0) mods.Add(new LdapModification(LdapModification.REPLACE, attr));
                        else if (values.WasLoaded) mods.Add(new LdapModification(LdapModification.DELETE, attr));
                    }
                    if (mods.Count > 0) Connection.Modify(Dn, mods.ToArray());
                }
            }
            catch (LdapException ex) { throw Ldap.Error(ex); }
            foreach (var values in Properties.All) values.Committed();
        }

        public void MoveTo(DirectoryEntry newParent)
        {
            MoveTo(newParent, null);
        }

        public void MoveTo(DirectoryEntry newParent, string newName)
        {
            string rdn = newName ?? Name;
            string target = newParent.Dn;
            try
            {
                Connection.Rename(Dn, rdn, target, true);
            }
            catch (LdapException ex) { throw Ldap.Error(ex); }
            Path = PathOf(rdn + "," + target);
        }

        /// <summary>Deletes the object and everything under it in one request (the tree-delete control).</summary>
        public void DeleteTree()
        {
            try
            {
                var cons = new LdapConstraints();
                cons.setControls(new LdapControl(Ldap.TreeDeleteOid, true, null));
                Connection.Delete(Dn, cons);
            }
            catch (LdapException ex) { throw Ldap.Error(ex); }
        }

        /// <summary>The ADSI methods the program calls; SetPassword writes unicodePwd at once, as ADSI does.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            if (string.Equals(methodName, "SetPassword", StringComparison.OrdinalIgnoreCase))
            {
                var attr = new LdapAttribute("unicodePwd", Ldap.ToSBytes(Encoding.Unicode.GetBytes("\"" + args[0] + "\"")));
                try
                {
                    Connection.Modify(Dn, new LdapModification(LdapModification.REPLACE, attr));
                }
                catch (LdapException ex) { throw Ldap.Error(ex); }
                return null;
            }
            // Any other method name throws, where the real Invoke calls any method of the native
            // ADSI object.
            throw new NotSupportedException("The ADSI method " + methodName + " is not supported.");
        }

        /// <summary>Sets a property through the property cache; CommitChanges writes it.</summary>
        public void InvokeSet(string propertyName, params object[] args)
        {
            Properties[propertyName].Value = args.Length == 1 ? args[0] : args;
        }

        public static bool Exists(string path)
        {
            try
            {
                using (var e = new DirectoryEntry(path))
                {
                    var o = e.NativeObject;
                    return true;
                }
            }
            catch (COMException ex) when ((ex.ErrorCode & 0xFFFF) == 0x2000 + LdapException.NO_SUCH_OBJECT)
            {
                return false;
            }
        }

        public ActiveDirectorySecurity ObjectSecurity
        {
            get
            {
                try
                {
                    var entry = Connection.Read(Dn, new[] { "nTSecurityDescriptor" });
                    var attr = entry.getAttribute("nTSecurityDescriptor");
                    return new ActiveDirectorySecurity(Ldap.ToBytes(attr.ByteValue));
                }
                catch (LdapException ex) { throw Ldap.Error(ex); }
            }
        }

        internal DirectoryEntry NewChild(string dn, string schemaClassName)
        {
            var child = new DirectoryEntry(PathOf(dn), Username, Password) { isNew = true };
            child.Properties["objectClass"].Value = schemaClassName;
            return child;
        }

        internal static int IndexOfUnescaped(string dn, char c)
        {
            for (int i = 0; i < dn.Length; i++)
            {
                if (dn[i] == '\\') i++;
                else if (dn[i] == c) return i;
            }
            return -1;
        }

        public void Close()
        {
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (connection != null)
            {
                Ldap.Close(connection);
                connection = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The children of an entry: Add creates one that CommitChanges writes; enumerating reads them.</summary>
    public class DirectoryEntries : IEnumerable
    {
        private readonly DirectoryEntry parent;

        internal DirectoryEntries(DirectoryEntry parent) { this.parent = parent; }

        public DirectoryEntry Add(string name, string schemaClassName)
        {
            return parent.NewChild(name + "," + parent.Dn, schemaClassName);
        }

        public IEnumerator GetEnumerator()
        {
            var children = Ldap.Search(parent.Connection, parent.Dn, LdapConnection.SCOPE_ONE, "(objectClass=*)", new[] { "1.1" }, false, 1000, false, 0)
                .Select(e => new DirectoryEntry(parent.PathOf(e.DN), parent.Username, parent.Password)).ToList();
            return children.GetEnumerator();
        }
    }

    /// <summary>The attributes of an entry by name, case-insensitively; a name not yet set gives an empty collection.</summary>
    public class PropertyCollection : IEnumerable
    {
        private readonly Dictionary<string, PropertyValueCollection> values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal PropertyCollection(DirectoryEntry owner) { }

        internal IEnumerable<PropertyValueCollection> All { get { return values.Values.ToList(); } }

        internal void Loaded(string name, object[] loaded)
        {
            values[name] = new PropertyValueCollection(name, loaded);
        }

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection found;
                if (!values.TryGetValue(propertyName, out found))
                {
                    found = new PropertyValueCollection(propertyName, null);
                    values[propertyName] = found;
                }
                return found;
            }
        }

        public bool Contains(string propertyName)
        {
            PropertyValueCollection found;
            return values.TryGetValue(propertyName, out found) && found.Count > 0;
        }

        public int Count { get { return values.Values.Count(v => v.Count > 0); } }

        public IEnumerator GetEnumerator() { return values.Values.Where(v => v.Count > 0).GetEnumerator(); }
    }

    /// <summary>The values of one attribute; any change marks it for CommitChanges.</summary>
    public class PropertyValueCollection : IEnumerable<object>
    {
        private readonly List<object> list = new List<object>();

        internal PropertyValueCollection(string name, object[] loaded)
        {
            PropertyName = name;
            if (loaded != null)
            {
                list.AddRange(loaded);
                WasLoaded = true;
            }
        }

        public string PropertyName { get; private set; }
        internal bool Changed { get; private set; }
        internal bool WasLoaded { get; private set; }

        internal void Committed()
        {
            Changed = false;
            WasLoaded = list.Count > 0;
        }

        public object Value
        {
            get { return list.Count == 0 ? null : list.Count == 1 ? list[0] : list.ToArray(); }
            set
            {
                list.Clear();
                if (value is object[]) list.AddRange((object[])value);
                else if (value != null) list.Add(value);
                Changed = true;
            }
        }

        public object this[int index]
        {
            get { return list[index]; }
            set { list[index] = value; Changed = true; }
        }

        public int Count { get { return list.Count; } }

        public int Add(object value)
        {
            list.Add(value);
            Changed = true;
            return list.Count - 1;
        }

        public void Remove(object value)
        {
            int i = list.FindIndex(v => Equals(v, value) || string.Equals(Convert.ToString(v), Convert.ToString(value), StringComparison.OrdinalIgnoreCase));
            if (i >= 0) list.RemoveAt(i);
            Changed = true;
        }

        public bool Contains(object value)
        {
            return list.Any(v => Equals(v, value) || string.Equals(Convert.ToString(v), Convert.ToString(value), StringComparison.OrdinalIgnoreCase));
        }

        public IEnumerator<object> GetEnumerator() { return list.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
