/*
 * Pulls e-mail addresses out of one line of text by trying a chain of patterns, from plain
 * user@host forms down to spelled-out forms such as "name at host dot com". It stops at the first
 * pattern that yields any match. appendEmail joins every address from that pattern into one
 * string, using the "^^~E-Mail^^~" separator. getEmail then tests the joined string against a few
 * fixed suffixes or the domain list loaded at construction, and returns it or an empty string. The
 * last non-empty joined string, accepted or not, stays in candEmail between calls.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System;
namespace brilaTro
{
    /// <summary>
    /// Pairs a piece of text with an integer position; the constructor sets both together.
    /// </summary>
    class stringIntPair
    {
        internal int position;
        internal string data="";
        internal stringIntPair(string data,int pos)
        {
            this.data = data;
            this.position = pos;
        }
    }
    class EmailHandler
    {

        /// <summary>
        /// Holds the domain suffixes that are accepted when the joined result ends in none of the
        /// fixed suffixes. The constructor fills it once.
        /// </summary>
        List<string> validDomains;
        /// <summary>
        /// Set to the joined result whenever a line yields any match, even when getEmail then
        /// returns an empty string.
        /// </summary>
        internal String candEmail = "";
        /// <summary>
        /// Matches a single comma or question mark; getEmail replaces each with a space.
        /// </summary>
        Regex rgx = new Regex("([,?])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches runs of spaces so they can be collapsed to one.
        /// </summary>
        Regex rgx1 = new Regex("( +)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Plain form: on each side of an @, a run of word characters, dots, hyphens, underscores,
        /// apostrophes or commas. Commas never reach it, because rgx has already turned them into
        /// spaces.
        /// </summary>
        Regex rx = new Regex("([\\w,\\.,_,\\-,\']+)@([\\w,\\.,_,\\-,\']+)");
        Regex rgx2 = new Regex("(([\\w\\.]+)@(\\w+)([(.com)(.co.in)(.co.uk)(.org)(.edu)(.net)]+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The fallback patterns are tried in this order, each only while no earlier pattern
        /// matched. Written-out forms are rebuilt into user@host by joining their captured groups.
        /// </summary>
        Regex rgx3 = new Regex("((\\w+) at (\\w+) dot com)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx4 = new Regex("((\\w+) \\(at\\) (\\w+)\\.com)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx5 = new Regex("((\\w+)--at--(\\w+)\\.org)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Matches any "word at word" pair, so ordinary prose such as "worked at acme" becomes
        /// "worked@acme". Only the suffix and domain check at the end of getEmail drops such
        /// results.
        /// </summary>
        Regex rgx6 = new Regex("([\\w\\.]+) at ([\\w\\.]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx7 = new Regex("([\\w\\.]+) {at} ([\\w\\.]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx8 = new Regex("(\\w+) \\^_\\^_at_\\^_\\^ (\\w+)\\.com", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        internal EmailHandler()
        {
            validDomains = new System.Collections.Generic.List<string>();
            loadDomains();
        }
        internal void loadDomains()
        {
            try
            {
                // The file is opened relative to the current working directory. If it cannot be
                // read, the message is printed and the list keeps whatever was added before the
                // failure. That may be nothing, in which case only the fixed suffixes can accept
                // an address.
                System.IO.StreamReader sr = new System.IO.StreamReader("validDomains.txt");
                string domain;
                while ((domain = sr.ReadLine()) != null)
                {
                    this.validDomains.Add(domain.Trim());
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);

            }
        }

        // Each further address found on a line becomes an E-Mail pair of its own.
        private static void appendEmail(StringBuilder sb, string email)
        {
            if (sb.Length > 0) sb.Append("^^~E-Mail^^~");
            sb.Append(email);
        }

        internal string getEmail(string line, System.IO.StreamWriter fo)
        {
            // Commas and question marks become spaces and runs of spaces shrink to one, so the
            // space-delimited fallback patterns see single spaces.
            line = rgx.Replace(line, " ");
            line = rgx1.Replace(line, " ");
            MatchCollection matches = rx.Matches(line);
            StringBuilder sb = new StringBuilder();
            bool flag = false;
            for (int i = 0; i < matches.Count; i++)
            {
                Match match = matches[i];
                appendEmail(sb, match.Groups[0].Value);
                flag = true;
            }
            // Each later block runs only while flag is still false, so the first pattern with any
            // match decides the whole result.
            if (!flag)
            {
                matches = this.rgx2.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    appendEmail(sb, match.Groups[0].Value);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches = this.rgx3.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    appendEmail(sb, match.Groups[2].Value + "@" + match.Groups[3].Value + ".com");
                    flag = true;
                }
            }
            if (!flag)
            {
                matches = this.rgx4.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    // This form is appended exactly as matched, with its "(at)" text left in
                    // place.
                    appendEmail(sb, match.Groups[0].Value);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches = this.rgx5.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    appendEmail(sb, match.Groups[2].Value + "@" + match.Groups[3].Value + ".org");
                    flag = true;
                }
            }
            if (!flag)
            {
                matches = this.rgx6.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    appendEmail(sb, match.Groups[1].Value + "@" + match.Groups[2].Value);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches = this.rgx7.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    appendEmail(sb, match.Groups[1].Value + "@" + match.Groups[2].Value);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches = this.rgx8.Matches(line);
                for (int i = 0; i < matches.Count; i++)
                {
                    Match match = matches[i];
                    appendEmail(sb, match.Groups[1].Value + "@" + match.Groups[2].Value + ".com");
                    flag = true;
                }
            }

            String str = sb.ToString();
            if (!(str.Equals(""))){
                this.candEmail = str;
           if(this.candEmail.EndsWith(".com",StringComparison.CurrentCultureIgnoreCase) || this.candEmail.EndsWith(".org",StringComparison.CurrentCultureIgnoreCase) || this.candEmail.EndsWith(".edu",StringComparison.CurrentCultureIgnoreCase) || this.candEmail.EndsWith(".in",StringComparison.CurrentCultureIgnoreCase) || this.candEmail.EndsWith(".au",StringComparison.CurrentCultureIgnoreCase))
            {
            return this.candEmail;
            }else
            {
              // The EndsWith call here uses the current culture and is case-sensitive, unlike the
              // fixed-suffix tests above.
              for(int i=0;i<validDomains.Count;i++)
                {
                    if (this.candEmail.EndsWith(validDomains[i]))
                    {
                        return this.candEmail;
                    }
                }
                return "";
            }
                }

            return "";
        }

    }

}
