/*
 * Static helpers that test and reshape lines of text: word-list membership, apostrophe and
 * capital-letter checks, token counts, punctuation spacing, and token overlap between two lines.
 * The two word lists are static and shared by all callers. loadDictionary must be called for
 * "Starter" and "AddressIndicator" before wordInDictionary can find anything.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Specialized;
using System.Collections.Generic;
namespace brilaTro
{
    class RuleFeatures
    {
        internal static void loadDictionary(String DictName)
        {
            
            try
            {
                // Reads from a fixed absolute folder, lower-casing and trimming each line. Lines
                // read under any other dictionary name are discarded, and loading the same name
                // twice adds every entry again.
                System.IO.StreamReader sr = new System.IO.StreamReader("D:/olp/resumeBase/ResumeParse/" + DictName + ".txt");
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.ToLower();
                    line = line.Trim();
                    if (DictName.Equals("Starter"))
                    {
                        
                        Starter.Add(line);
                    }
                    else if (DictName.Equals("AddressIndicator"))
                    {
                        
                        AddressIndicator.Add(line);
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(DictName + " Dictionary load Error  :" + ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }



        private int defaultLimit = 100;
        private static StringCollection Starter = new StringCollection();
        private static StringCollection AddressIndicator = new StringCollection();
        
        public RuleFeatures()
        {
        }
        internal static bool AllCaps(String name)
        {

            return false;
        }

        internal static bool noAppostrophe(String name)
        {
            // Checks for both the typographic and the straight apostrophe.
            if (name.IndexOf("’") == -1 && name.IndexOf("'") == -1)
                return true;
            return false;
        }

        internal int numRepeats(String name, String sentences)
        {
            
            return 0;
        }

        internal bool namePartsInURL(String name, String url)
        {
            return false;
        }
       

        internal int wordInWindow(String word, String[] WindowWords)
        {
            
            return 0;
        }

        /// <summary>
        /// Returns the word as given, untrimmed and in its original case, when its trimmed
        /// lower-case form is in the named list; otherwise returns an empty string.
        /// </summary>
        internal static String wordInDictionary(String word, String DictionaryName)
        {
            String lineT = word.Trim();
            lineT = lineT.ToLower();
            if (DictionaryName.Equals("Starter") && Starter.Contains(lineT))
                return (word);
            if (DictionaryName.Equals("AddressIndicator") && AddressIndicator.Contains(lineT))
                return (word);
            return "";
        }

        internal static bool numWordsLtN(String line, int n)
        {
            
            char[] charSeparator = new char[] { ' ' };
            // Counts tokens split on single spaces, so repeated spaces add empty tokens: "a  b"
            // counts 3. The test is "at most n", so "a b c" with n of 3 is true.
            if (line.Split(charSeparator).Length <= n)
                return true;
            else
                return false;
        }
        internal static int getPos(String line, String token)
        {

            // Returns -1 when the token does not occur in the line.
            return line.IndexOf(token);
        }
        internal static string seperateAppostrophe(string line)
        {
            Regex regex = new Regex("'");
            line = regex.Replace(line, " '");
            return line;
        }
        /// <summary>
        /// Pads hyphens and commas with spaces, turns straight and curly apostrophes and
        /// underscores into a space plus a straight apostrophe, then collapses whitespace. For
        /// example, "O'Neil-Smith, J_R" becomes "O 'Neil - Smith , J 'R".
        /// </summary>
        internal static string seperateAppostropheHyphenComma(string line)
        {
            Regex regex = new Regex("-");
            line = regex.Replace(line, " - ");
            regex = new Regex(",");
            line = regex.Replace(line, " , ");
            regex = new Regex("'");
            line = regex.Replace(line, " '");
            regex = new Regex("’");
            line = regex.Replace(line, " '");
            regex = new Regex("_");
            line = regex.Replace(line, " '");
            regex = new Regex(@"\s+");
            line = regex.Replace(line, " ");
            return line;
        }
        /// <summary>
        /// Equal lines come back unchanged. Otherwise each token of the shorter line (line1 when
        /// the counts tie) is appended with a trailing space once for every equal token in the
        /// other line. So "a b" with "b c d" gives "b ", and "b b" with "b c" gives "b b ". Lines
        /// with no shared token give an empty string.
        /// </summary>
        internal static string maximumIntersection(String line1, String line2)
        {
            if (line1.Equals(line2))
                return line1;
            char[] charSeparator = new char[] { ' ' };
            String[] tokens1 = line1.Split(charSeparator);
            String[] tokens2 = line2.Split(charSeparator);
            String maxMatch = "";
            if (tokens1.Length > tokens2.Length)
            {
                for (int i = 0; i < tokens2.Length; i++)
                    for (int j = 0; j < tokens1.Length; j++)
                        if (tokens2[i].Equals(tokens1[j]))
                            maxMatch += (tokens2[i] + " ");
            }
            else
            {
                for (int i = 0; i < tokens1.Length; i++)
                    for (int j = 0; j < tokens2.Length; j++)
                        if (tokens1[i].Equals(tokens2[j]))
                            maxMatch += (tokens1[i] + " ");
            }
            return maxMatch;
        }
        internal static bool lineNumEquals(int current, int required)
        {
            if (current == required)
                return true;
            return false;

        }
        /// <summary>
        /// Returns true when every non-empty space-separated token starts with an upper-case
        /// letter, and also for an empty or all-space name. A token that starts with a digit, as in
        /// "3rd", makes it false.
        /// </summary>
        internal static bool AllCapStart(String name)
        {
            char[] charSeparator = new char[] { ' ' };
            string[] array1 = name.Split(charSeparator);
            for (int i = 0; i < array1.Length; i++)
            {
                if (!("".Equals(array1[i])))
                {
                    char c = array1[i].ToCharArray()[0];
                    if (!(Char.IsUpper(c)))
                        return false;
                }
            }
            return true;
        }
    }
}
