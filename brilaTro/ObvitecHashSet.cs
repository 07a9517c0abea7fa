/*
 * Stores strings keyed by their own value and reports whether a lowercased word is among them.
 */
using System;
using System.Collections.ObjectModel;

namespace brilaTro
{
    class ObvitecHashSet : KeyedCollection<string,string>
    {
        internal ObvitecHashSet()
            : base()
        {
        }

        protected override string GetKeyForItem(string item)
        {
            // The key is the item itself.
            
            return item;
        }

        internal bool contains(String s)
        {
            // Only the probe is lowercased, so stored items with uppercase letters never match,
            // and a null argument throws here.
            String m = s.ToLower();
            if (this.Contains(m))
            {
                return true;
            }

            return false;
        }
    }
}
