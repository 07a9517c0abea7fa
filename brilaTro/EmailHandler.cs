using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System;
namespace brilaTro
{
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

        List<string> validDomains;
        internal String candEmail = "";
        Regex rgx = new Regex("([,?])", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx1 = new Regex("( +)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rx = new Regex("([\\w,\\.,_,\\-,\']+)@([\\w,\\.,_,\\-,\']+)");
        Regex rgx2 = new Regex("(([\\w\\.]+)@(\\w+)([(.com)(.co.in)(.co.uk)(.org)(.edu)(.net)]+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx3 = new Regex("((\\w+) at (\\w+) dot com)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx4 = new Regex("((\\w+) \\(at\\) (\\w+)\\.com)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        Regex rgx5 = new Regex("((\\w+)--at--(\\w+)\\.org)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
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
            line = rgx.Replace(line, " ");
            line = rgx1.Replace(line, " ");
            MatchCollection matches4 = rx.Matches(line);
            StringBuilder sb = new StringBuilder();
            bool flag = false;
            for (int i = 0; i < matches4.Count; i++)
            {
                Match m4 = matches4[i];
                GroupCollection groups4 = m4.Groups;
                String grp4_0 = m4.Groups[0].Value;
                appendEmail(sb, grp4_0);
                flag = true;
            }
            if (!flag)
            {
                matches4 = this.rgx2.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    string grp4_0 = m4.Groups[0].Value;
                    appendEmail(sb, grp4_0);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches4 = this.rgx3.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    string grp4_2_3 = (m4.Groups[2].Value + "@" + m4.Groups[3].Value + ".com");
                    appendEmail(sb, grp4_2_3);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches4 = this.rgx4.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    GroupCollection groups4 = m4.Groups;
                    String g = m4.Groups[0].Value;
                    appendEmail(sb, g);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches4 = this.rgx5.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    string grp4_2_3 = (m4.Groups[2].Value + "@" + m4.Groups[3].Value + ".org");
                    appendEmail(sb, grp4_2_3);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches4 = this.rgx6.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    GroupCollection groups4 = m4.Groups;
                    string grp4 = m4.Groups[1].Value + "@" + m4.Groups[2].Value;
                    appendEmail(sb, grp4);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches4 = this.rgx7.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    string grp4 = (m4.Groups[1].Value + "@" + m4.Groups[2].Value);
                    appendEmail(sb, grp4);
                    flag = true;
                }
            }
            if (!flag)
            {
                matches4 = this.rgx8.Matches(line);
                for (int i = 0; i < matches4.Count; i++)
                {
                    Match m4 = matches4[i];
                    string grp4 = (m4.Groups[1].Value + "@" + m4.Groups[2].Value + ".com");
                    appendEmail(sb, grp4);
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
