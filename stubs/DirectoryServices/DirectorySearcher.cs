// Stand-in for System.DirectoryServices.DirectorySearcher and its results (see DirectoryServices.csproj).
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    /// <summary>
    /// FindAll turns the searcher's settings into one call to Ldap.Search on the root entry's
    /// connection and copies every returned entry, its values typed by the server's schema, into a
    /// list before returning, whereas the real FindAll reads results from the server as the
    /// collection is enumerated; FindOne runs FindAll with SizeLimit set to one and puts the old
    /// limit back afterwards, even when the search fails.
    /// </summary>
    public class DirectorySearcher : Component
    {
        public DirectorySearcher() : this(null, null, null, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot) : this(searchRoot, null, null, SearchScope.Subtree) { }

        public DirectorySearcher(string filter) : this(null, filter, null, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter) : this(searchRoot, filter, null, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad) : this(searchRoot, filter, propertiesToLoad, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad, SearchScope scope)
        {
            SearchRoot = searchRoot;
            Filter = filter;
            PropertiesToLoad = new StringCollection();
            if (propertiesToLoad != null) PropertiesToLoad.AddRange(propertiesToLoad);
            SearchScope = scope;
            CacheResults = true;
        }

        /// <summary>Where the search starts; none means the head of the machine's domain.</summary>
        public DirectoryEntry SearchRoot { get; set; }
        public string Filter { get; set; }
        public StringCollection PropertiesToLoad { get; private set; }
        public SearchScope SearchScope { get; set; }
        public int PageSize { get; set; }
        public int SizeLimit { get; set; }
        public bool Tombstone { get; set; }
        public bool CacheResults { get; set; }
        public bool PropertyNamesOnly { get; set; }

        public SearchResultCollection FindAll()
        {
            var root = SearchRoot ?? new DirectoryEntry("LDAP://");
            string[] attrs = PropertiesToLoad.Count == 0 ? null : PropertiesToLoad.Cast<string>().ToArray();
            var conn = root.Connection;
            var schema = Ldap.Schema(conn);
            var results = Ldap.Search(conn, root.Dn, Ldap.ScopeOf(SearchScope), Filter, attrs, PropertyNamesOnly, PageSize, Tombstone, SizeLimit)
                .Select(e => new SearchResult(root, e, schema)).ToList();
            return new SearchResultCollection(results);
        }

        public SearchResult FindOne()
        {
            int limit = SizeLimit;
            SizeLimit = 1;
            try
            {
                return FindAll().Cast<SearchResult>().FirstOrDefault();
            }
            finally { SizeLimit = limit; }
        }
    }

    public class SearchResultCollection : ReadOnlyCollectionBase, IDisposable
    {
        internal SearchResultCollection(List<SearchResult> results) { InnerList.AddRange(results); }

        public SearchResult this[int index] { get { return (SearchResult)InnerList[index]; } }

        /// <summary>
        /// Disposing does nothing here, since all results are already held in memory; the real
        /// collection releases its underlying ADSI search handle.
        /// </summary>
        public void Dispose() { }
    }

    public class SearchResult
    {
        private readonly DirectoryEntry root;

        internal SearchResult(DirectoryEntry root, LdapEntry entry, Dictionary<string, SchemaAttribute> schema)
        {
            this.root = root;
            Path = root.PathOf(entry.DN);
            Properties = new ResultPropertyCollection();
            foreach (LdapAttribute attr in entry.getAttributeSet())
            {
                Properties.Add(attr.Name, Ldap.TypedValues(schema, attr));
            }
            Properties.Add("adspath", new object[] { Path });
        }

        public string Path { get; private set; }
        public ResultPropertyCollection Properties { get; private set; }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(Path, root.Username, root.Password);
        }
    }

    /// <summary>Result attributes by lower-case name; a name not returned gives an empty collection.</summary>
    public class ResultPropertyCollection : DictionaryBase
    {
        internal void Add(string name, object[] values)
        {
            Dictionary[name.ToLowerInvariant()] = new ResultPropertyValueCollection(values);
        }

        public ResultPropertyValueCollection this[string name]
        {
            get { return (ResultPropertyValueCollection)Dictionary[name.ToLowerInvariant()] ?? new ResultPropertyValueCollection(new object[0]); }
        }

        public bool Contains(string propertyName) { return Dictionary.Contains(propertyName.ToLowerInvariant()); }
    }

    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(object[] values) { InnerList.AddRange(values); }

        public object this[int index] { get { return InnerList[index]; } }
    }
}
