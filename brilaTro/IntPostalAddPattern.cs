/*
 * Builds a postal-address pattern from one sample and tests other samples against it. The
 * constructor pads commas, collapses whitespace and asks ContactRule.getStartTag for tags and
 * tokens. For each tag it builds a street, city, state or country sub-pattern from the token at
 * the same index, so tags and tokens must line up. matchesExample walks the same tags in the same
 * order and fails at the first sub-pattern that rejects the sample.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;


namespace brilaTro
{
    class IntPostalAddPattern
    {
        internal List<string> tags;
        internal IntStreetAddPattern sap;
        internal IntCityWordFeatures cwf;
        internal IntCountryWordFeatures cowf;
        internal IntStateWordFeatures swf;
        internal string baseExample = "";

        internal IntPostalAddPattern(string baseExample, ContactRule ut)
        {
            // The normalised text is what baseExample keeps and what the rule writers print: "MG
            // Road,Pune" is kept as "MG Road , Pune". Tags with other names are ignored, and a
            // repeated tag keeps the sub-pattern from its last token.
            baseExample = baseExample.Replace(",", " , ");
            Regex re = new Regex("\\s+");
            baseExample = re.Replace(baseExample, " ");
            List<string> tokens = new List<string>();
            tags = ut.getStartTag(baseExample, ref tokens);
            for (int i = 0; i < tokens.Count; i++)
            {
                tokens[i] = tokens[i].Trim();
            }
            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].Equals("Street"))
                {
                    sap = new IntStreetAddPattern(tokens[i],ut);
                }
                if (tags[i].Equals("City"))
                {
                    cwf = new IntCityWordFeatures(tokens[i], ut);
                }
                if (tags[i].Equals("State"))
                {
                    swf = new IntStateWordFeatures(tokens[i], ut);
                }
                if (tags[i].Equals("Country"))
                {
                    cowf = new IntCountryWordFeatures(tokens[i], ut);
                }
            }
            this.baseExample = baseExample;
        }

        internal bool matchesExample(string example, ContactRule ut, ref postalAddress po)
        {
            // The street check gets the whitespace-collapsed text plus the copy; the later checks
            // get only the copy. The copy is passed by ref, so each sub-pattern can change it for
            // the next. Once it is empty, the remaining city, state and country checks are skipped
            // and count as passed, while the street check always runs.
            string exampleCopy = example;
            Regex re = new Regex("\\s+");
            example = re.Replace(example, " ");
            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].Equals("Street"))
                {
                    if (!sap.matchesExampleMod(example, ref exampleCopy, ut, ref po))
                    {
                        return false;
                    }
                }
                if (tags[i].Equals("City"))
                {
                    if (!exampleCopy.Equals(""))
                    {
                        if (!cwf.matchesExample(exampleCopy, ref exampleCopy, ut, ref po))
                        {
                            return false;
                        }
                    }
                }
                if (tags[i].Equals("State"))
                {
                    if (!exampleCopy.Equals(""))
                    {
                        if (!swf.matchesExample(exampleCopy, ref exampleCopy, ut, ref po))
                        {
                            return false;
                        }
                    }
                }
                if (tags[i].Equals("Country"))
                {
                    if (!exampleCopy.Equals(""))
                    {
                        if (!cowf.matchesExample(exampleCopy, ref exampleCopy, ut, ref po))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }
}
