/*
 * Matches the city, state or country part of a postal address against the text of the rule tag
 * of the same name. The tag text is kept as one IntwordFeatures per unit, a unit being a word or
 * a name of up to three words from the tag's word list ("New York"), and the leading part of an
 * address must give units that agree one by one. The leading part runs to the next comma, or
 * without a comma over as many units as the tag has. On a match the part is stored in its field
 * of the postal address and what follows it is handed on to the next tag. The patterns are shared
 * by the crawl threads, so nothing of a single call is kept in fields.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace brilaTro
{
    internal abstract class IntPlaceWordFeatures
    {
        internal List<IntwordFeatures> wdfs = new List<IntwordFeatures>();

        internal IntPlaceWordFeatures(string token, ContactRule ut)
        {
            try
            {
                wdfs = getWordFeatures(getUnits(cleanPart(normalise(token)), ut), ut);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        internal abstract ObvitecHashSet names(ContactRule ut);

        internal abstract void setField(string part, ref postalAddress po);

        internal virtual string cleanPart(string part)
        {
            return part;
        }

        private static string normalise(string text)
        {
            text = text.Replace(",", " , ");
            return Regex.Replace(text, "\\s+", " ").Trim(' ', ',');
        }

        private List<string> getUnits(string text, ContactRule ut)
        {
            List<string> units = new List<string>();
            string[] words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                int n = Math.Min(3, words.Length - i);
                while (n > 1 && !names(ut).contains(string.Join(" ", words, i, n)))
                    n--;
                units.Add(string.Join(" ", words, i, n));
                i += n - 1;
            }
            return units;
        }

        private static List<IntwordFeatures> getWordFeatures(List<string> units, ContactRule ut)
        {
            List<IntwordFeatures> res = new List<IntwordFeatures>();
            for (int i = 0; i < units.Count; i++)
            {
                string wdp = (i > 0) ? units[i - 1] : "";
                string wd1 = (i + 1 < units.Count) ? units[i + 1] : "";
                string wd2 = (i + 2 < units.Count) ? units[i + 2] : "";
                res.Add(new IntwordFeatures(units[i]).getFeatures(wdp, units[i], wd1, wd2, ut));
            }
            return res;
        }

        internal bool matchesExample(string example, ref string exampleCopy, ContactRule ut, ref postalAddress po)
        {
            try
            {
                string rest = normalise(example);
                string part = rest;
                int comma = rest.IndexOf(" , ");
                if (comma != -1)
                {
                    part = rest.Substring(0, comma);
                }
                else
                {
                    List<string> units = getUnits(rest, ut);
                    part = string.Join(" ", units.GetRange(0, Math.Min(wdfs.Count, units.Count)).ToArray());
                }
                string balance = rest.Substring(part.Length);
                part = cleanPart(part);
                List<IntwordFeatures> found = getWordFeatures(getUnits(part, ut), ut);
                if (found.Count != wdfs.Count)
                {
                    return false;
                }
                for (int i = 0; i < wdfs.Count; i++)
                {
                    if (!wdfs[i].FeaturesMatch(found[i], ut))
                    {
                        return false;
                    }
                }
                setField(part, ref po);
                exampleCopy = balance.Trim(' ', ',');
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                return false;
            }
        }
    }

    internal class IntCityWordFeatures : IntPlaceWordFeatures
    {
        internal IntCityWordFeatures(string token, ContactRule ut)
            : base(token, ut)
        {
        }

        internal override ObvitecHashSet names(ContactRule ut)
        {
            return ut.cities;
        }

        internal override void setField(string part, ref postalAddress po)
        {
            po.Municipality = part;
        }
    }

    internal class IntStateWordFeatures : IntPlaceWordFeatures
    {
        internal IntStateWordFeatures(string token, ContactRule ut)
            : base(token, ut)
        {
        }

        internal override ObvitecHashSet names(ContactRule ut)
        {
            return ut.states;
        }

        // a 6-digit Indian PIN is read from the whole address by parsePOAddress, not from Region
        internal override string cleanPart(string part)
        {
            return Regex.Replace(part, "\\b\\d{3} ?\\d{3}\\b", "").Trim();
        }

        internal override void setField(string part, ref postalAddress po)
        {
            po.Region = part;
        }
    }

    internal class IntCountryWordFeatures : IntPlaceWordFeatures
    {
        internal IntCountryWordFeatures(string token, ContactRule ut)
            : base(token, ut)
        {
        }

        internal override ObvitecHashSet names(ContactRule ut)
        {
            return ut.countries;
        }

        internal override void setField(string part, ref postalAddress po)
        {
            po.Country = part;
        }
    }
}
