/*
 * Groups street-address fragments into rules by the same greedy clustering, using
 * IntStreetAddPattern. buildRules splits each input line into fragments and takes the first
 * remaining fragment as a rule's base. It blanks the word of the base's first element through
 * generalize, then removes every later fragment the pattern matches. writeRules prints each rule
 * with its fragments. StreetAddRules and RuleExamples grow together, so index i in both is one
 * rule, and errors go to the console.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace brilaTro
{
    class IntStreetAddRuleBuilder
    {

        private List<IntStreetAddPattern> StreetAddRules;
        private List<string> examples;
        private ContactRule ut;
        private List<string> RuleExamples;
        public IntStreetAddRuleBuilder(ContactRule ut)
        {
            StreetAddRules = new List<IntStreetAddPattern>();
            examples = new List<string>();
            RuleExamples = new List<string>();
            this.ut = ut;
        }

        private bool exampleMatchesPattern(string example, IntStreetAddPattern pattern)
        {
            postalAddress po = new postalAddress();
            List<string> tokenizedExample = new List<string>();
            string exampleTokenized = "";
            try
            {
                // The tokens left in the list are joined with commas before matching, so "MG Road"
                // and "Pune" give "MG Road,Pune". The text the pattern returns by ref is not used.
                ut.getStartTag(example, ref tokenizedExample);
                for (int i = 0; i < tokenizedExample.Count; i++)
                {
                    if (i < tokenizedExample.Count - 1)
                    {
                        exampleTokenized = exampleTokenized + tokenizedExample[i] + ",";
                    }
                    else
                    {
                        exampleTokenized += tokenizedExample[i];
                    }
                }
                exampleTokenized = exampleTokenized.Trim();
                string currentExample = "";
                if (pattern.matchesExample(exampleTokenized, ref currentExample, ut, ref po))
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Blanks the stored word of the pattern's first element and returns the same object, so
        /// the rule list holds the changed pattern.
        /// </summary>
        private IntStreetAddPattern generalize(ref IntStreetAddPattern rawPattern)
        {
            rawPattern.wdfs[0].wd = "";
            for (int i = 0; i < rawPattern.wdfs.Count; i++)
            {

            }
            return rawPattern;
        }

        private void buildRules(ContactRule ut)
        {
            string baseExample = "";
            IntStreetAddPattern rawPattern = null;
            int i = 0;
            string ruleExample = "";
            try
            {
                while (examples.Count != 0)
                {
                    i = 0;
                    ruleExample = "";
                    baseExample = examples[0];
                    rawPattern = new IntStreetAddPattern(baseExample, ut);
                    rawPattern = generalize(ref rawPattern);
                    StreetAddRules.Add(rawPattern);
                    ruleExample = ruleExample + baseExample + "\r\n";
                    examples.RemoveAt(0);
                    // Every fragment is tried, including empty ones. i advances only on a
                    // mismatch, because a removal shifts the next fragment into slot i, and the
                    // loop stops once i reaches the end.
                    while (examples.Count != 0)
                    {
                        string currentExample = examples[i];
                        if (exampleMatchesPattern(currentExample,rawPattern))
                        {
                            examples.RemoveAt(i);
                            ruleExample = ruleExample + currentExample + "\r\n";
                        }
                        else
                        {
                            i++;
                        }

                        if (i == examples.Count)
                        {
                            break;
                        }
                    }
                    RuleExamples.Add(ruleExample);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(i+")  "+examples.Count+"   ex=" + baseExample + "-pa=" + rawPattern.ToString());
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        public void buildRules(string inFile, string outFile)
        {
            string eg = "";
            char[] delimiters = { ',' };
            char[] slashDelim = { '/' };
            try
            {
                StreamReader fi = new StreamReader(inFile);
                string[] toks;
                while ((eg = fi.ReadLine()) != null)
                {
                    // Commas and slashes are padded with spaces before splitting, and the parts
                    // are not trimmed afterwards, so "12 MG Road, Pune" gives "12 MG Road " and a
                    // " Pune" with a leading space.
                    eg = eg.Replace(",", " , ");
                    eg = eg.Replace("/", " / ");
                    Regex re = new Regex("\\s+");
                    eg = re.Replace(eg, " ");
                    eg = eg.Trim();
                    // A line with any comma is split on commas only, so its slashes stay inside
                    // the fragments. A line without commas is split on slashes, so "Flat 3/4"
                    // gives "Flat 3 " and " 4". A blank line adds nothing.
                    if (eg.IndexOf(',') != -1)
                    {
                        toks = eg.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else 
                    {
                        toks = eg.Split(slashDelim, StringSplitOptions.RemoveEmptyEntries);
                    }
                    for (int i = 0; i < toks.Length; i++)
                    {
                        examples.Add(toks[i]);
                    }
                }
                fi.Close();
                buildRules(ut);
                writeRules(outFile);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        private void writeRules(string outFile)
        {
            try
            {
                StreamWriter fo = new StreamWriter(outFile);
                fo.AutoFlush = true;
                // Always writes the verbose format: a total, each base with its fragment count
                // (base included) and its fragments, and finally the number of rules that absorbed
                // nothing beyond their base.
                fo.WriteLine("Total number of rules = " + StreetAddRules.Count);
                fo.WriteLine();
                string[] lineSplit = { "\r\n" };
                int singleCountRules = 0;
                for (int i = 0; i < StreetAddRules.Count; i++)
                {
                    IntStreetAddPattern pattern = StreetAddRules[i];
                    string ruleExamples = RuleExamples[i];
                    string[] ex = ruleExamples.Split(lineSplit, StringSplitOptions.RemoveEmptyEntries);
                    int count = ex.Length;
                    if (count == 1)
                    {
                        singleCountRules++;
                    }
                    fo.WriteLine(pattern.baseExample + "    examples count =" + Convert.ToString(count));
                    fo.WriteLine(ruleExamples);
                    fo.WriteLine();
                    fo.WriteLine();
                }
                fo.WriteLine("   number of rules with ct=1  = " +  Convert.ToString(singleCountRules));
                fo.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }


    }
}
