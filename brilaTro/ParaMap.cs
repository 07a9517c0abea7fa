/*
 * Builds a lookup from heading text to an integer case number read from a file, and answers
 * queries against it. loadHeadings must run before getcaseNum can find anything. Keys are stored
 * trimmed and lower-cased, so callers must pass headings in that form.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace brilaTro
{
    class ParaMap
    {
        Dictionary<String, int> paraMap;
        internal ParaMap()
        {
            paraMap = new Dictionary<string, int>();
        }

        /// <summary>
        /// Returns the stored number for an exact key match, or -1 when the key is absent. A null
        /// key throws inside the try and also ends in -1.
        /// </summary>
        internal int getcaseNum(String candidateHead)
        {
            try
            {
                if (paraMap.ContainsKey(candidateHead))
                {
                    return this.paraMap[candidateHead];
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
            return -1;
        }

        internal void loadHeadings(String file)
        {
            try
            {
                StreamReader sr = new StreamReader(file);
                String line;
                int lineCount = 1;
                while ((line = sr.ReadLine()) != null)
                {

                    line = line.Trim();
                    char[] charSeparator = new char[] { ' ' };
                    string[] tokens = line.Split(charSeparator);
                    // Lines with fewer than two space-separated tokens, or whose last token is not
                    // an integer, add nothing.
                    if (tokens != null && tokens.Length >= 2)
                    {

                        int caseNum;
                        if (!int.TryParse(tokens[tokens.Length - 1], out caseNum)) continue; //no number: not a heading
                        // The heading is everything before the last occurrence of the number
                        // token. For "Work Experience 3" the last token is "3", the text before it
                        // trims and lowers to "work experience", and that key maps to 3.
                        int posEnd = line.LastIndexOf(tokens[tokens.Length - 1]);

                        String corresHead = line.Substring(0, posEnd);
                        corresHead = corresHead.Trim();
                        corresHead = corresHead.ToLower();
                        // When a heading repeats, the first number read for it is kept.
                        if (!this.paraMap.ContainsKey(corresHead))
                            this.paraMap.Add(corresHead, caseNum);
                        lineCount++;
                    }
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }

        }
    }
}
