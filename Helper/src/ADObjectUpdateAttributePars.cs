/*
 * Plain data holder for one attribute update: LDAP name, display name, value, and indexing flags
 * with a starting index and step.
 */
using System;

namespace Helper
{
    public class ADObjectUpdateAttributePars
    {
        public string LdapName;
        
        public string DisplayName;
        
        public string Value;

        public bool PrefixIndexing;

        public bool SuffixIndexing;

        public int StartingIndex;

        public int Step;

        /// <summary>
        /// Strings start empty instead of null, both indexing flags stay false, and the index
        /// starts at 1 with a step of 1.
        /// </summary>
        public ADObjectUpdateAttributePars()
        {
            LdapName = String.Empty;
            DisplayName = String.Empty;
            Value = String.Empty;
            StartingIndex = 1;
            Step = 1;
        }
    }
}
