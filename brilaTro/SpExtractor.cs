using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace brilaTro
{
    public class SpExtractor
    {
        /***
       * Create a list of names of functions pairing one-to-one the
       * methods below
      ***/
        public static List<String> getFunctionNames()
        {
            List<String> names = new List<String>();
            names.Add("countWords");
            names.Add("getFirstFive");
            names.Add("getLastThree");
            names.Add("simpleDataTableToCSV");
            names.Add("printTokens");
            names.Add("getPlumberSurplusRecords");
            names.Add("getEbayRecords");
            names.Add("getPageText");
            return names;
        }// end of getFunctionNames
        /***
         * Do extraction on the pageText of the HTML page based on function number n
         * In this example, we are calling out to a static method,
         * and this can be moved out to a Bot library
        ***/
        public static String Extract(List<Token> tokens, String pageText, int n, String filePath)
        {
            // Each case number matches the index of its name in getFunctionNames, so both lists
            // must change together. Unknown numbers return "".
            switch (n)
            {
                case 0: return countWords(pageText);//count words without tokens
                case 1: return getFirstFive(pageText);//words without tokens
                case 2: return getLastThree(pageText);//words without tokens
                case 3: return simpleDataTableToCSV(tokens, filePath);
                case 4: return printTokens(tokens, filePath);
                case 5: return getPlumberSurplusRecords(tokens, filePath);
                case 6: return getEbayRecords(tokens, filePath);
                case 7: return getPageText(pageText);
                default: return "";
            }//endswitch
        }// end of Extract

        /***
        * 00. Count the words and return
        **/
        public static String countWords(String ins)
        {
            // Only single spaces split the text, so runs of spaces count as extra empty words, and
            // an empty string counts as 1.
            char[] separators = { ' ' };
            String[] words = ins.Split(separators);
            // Each result has the form name^^~value, which callers split on "^^~".
            return "Count^^~" + Convert.ToString(words.Length);
        }//end of countWords***/
        /***
       * 07. Return the page text
      **/
        public static String getPageText(String ins)
        {
            return "PageText^^~" + ins;
        }//end of getPageText***/
        /***
        * 01. FirstFive
       **/
        public static String getFirstFive(String ins)
        {

            char[] separators = { ' ' };
            String[] words = ins.Split(separators);
            String result = "";
            // Fewer than five words yields fewer fields; the last field only lacks the trailing
            // delimiter when there are five.
            for (int i = 0; i < 5 && i < words.Length; i++)
            {
                if (i == 0) result = result + "AA^^~" + words[i] + "^^~";
                if (i == 1) result = result + "BB^^~" + words[i] + "^^~";
                if (i == 2) result = result + "CC^^~" + words[i] + "^^~";
                if (i == 3) result = result + "DD^^~" + words[i] + "^^~";
                if (i == 4) result = result + "EE^^~" + words[i];
            }//end of for i
            return result;
        }//end of getFirstFive***/

        /***
     * 04. Print Tokens
    **/
        public static String printTokens(List<Token> toks, String filePath)
        {
            try
            {
                // The file is appended to. If writing throws, the writer is never closed.
                StreamWriter logF = File.AppendText(filePath);
                logF.WriteLine("-----------------------------------------------------------");
                logF.WriteLine("-----------------------------------------------------------");
                //write data to log file
                for (int i = 0; i < toks.Count; i++)
                {
                    logF.WriteLine(i + "..Type=" + toks[i].tokenType + " Tag=" + toks[i].tokenName + "  tokenText=" + toks[i].tokenText);
                    if (toks[i].tokenType == TokenType.TextToken) logF.WriteLine("Text=" + toks[i].tokenText);
                }//end of for all tokens

                logF.Flush();
                logF.Close();
            }//end of try
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // This fixed string is returned whatever the tokens are, and it uses a "^~^" separator
            // unlike the other methods.
            return "A^~^apple^~^B^~^baddie from Bangalore of India";
        }//end of printTokens***/

        /***
** 02. LastThree
**/
        public static String getLastThree(String ins)
        {

            char[] separators = { ' ' };
            String[] words = ins.Split(separators);
            String result = "";
            // Math.Max keeps the start at 0 when there are fewer than three words. The labels are
            // matched by position from the end, so with two words the output starts at BBB.
            for (int i = Math.Max(0, words.Length - 3); i < words.Length; i++)
            {
                if (i == words.Length - 3) result = result + "BAA^^~" + words[i] + "^^~";
                if (i == words.Length - 2) result = result + "BBB^^~" + words[i] + "^^~";
                if (i == words.Length - 1) result = result + "BCC^^~" + words[i];
            }//end of for i
            return result;
        }//end of getLastThree***/

        /***
     * 03. simpleDataTableToCSV
    **/
        public static String simpleDataTableToCSV(List<Token> toks, String filePath)
        {
            String result = "CSV:";
            try
            {
                // Scanning starts at the first table tag, so text before the table is no row.
                Int32 i = Math.Max(0, toks.FindIndex(t => t.tokenName.ToLower().Equals("table")));
                // This overwrites the file at filePath, unlike printTokens, which appends to it.
                StreamWriter tableF = new StreamWriter(filePath);
                String delim = "^^~";
                String row = "";
                bool firstOne = true;
                while (i < toks.Count)
                {
                    if (toks[i].tokenName.ToLower().Equals("/table"))
                    {
                        // The last row has no closing tr, so it is flushed on /table; it is added
                        // to result without a trailing line break.
                        if (!row.Equals("")) //not empty header row
                        {
                            tableF.WriteLine(row);
                            result += row;
                        }//end of non-empty row addition

                        break;
                    }//end of if end table

                    if (toks[i].tokenName.ToLower().Equals("tr"))
                    { //a new row - write out the current one
                        if (!row.Equals(""))
                        {
                            tableF.WriteLine(row);
                            result = result + row + "\r\n";
                            // Resetting here means the next th or td opens a new row with no
                            // leading delimiter, so a row of cells a, b, c becomes "a^^~b^^~c".
                            firstOne = true;
                        }
                        row = "";
                    }//end of if end row

                    if (toks[i].tokenName.ToLower().Equals("th") || toks[i].tokenName.ToLower().Equals("td"))
                    {
                        // A delimiter goes before every cell except the first in a row, so a row
                        // of N cells has N-1 delimiters.
                        if (!firstOne) row += delim;
                        if (firstOne) firstOne = false;
                    }//end of if a new cell

                    if (toks[i].tokenType == TokenType.TextToken)
                    {
                        // Text is appended as is, so whitespace tokens between cells also end up
                        // in the row.
                        row += toks[i].tokenText;
                    }//end of if text
                    i++;
                }//end of while

                tableF.Flush();
                tableF.Close();
            }//end of try
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return result;

        }//end of simpleDataTableToCSV***/

        public static int getTextTokenNumber(List<Token> toks, String text)
        {
            Token tok = null;
            try
            {
                Int32 i = 0;
                while (i < toks.Count)
                { //find the text token containing the text
                    tok = toks[i];
                    if (tok.tokenType == TokenType.TextToken)
                    {
                        String clean = tok.tokenText;
                        // The Regex is rebuilt for every text token. Whitespace is collapsed
                        // before matching, so a search text with single spaces still matches
                        // line-broken page text.
                        Regex reg = new Regex(@"\s+");
                        clean = reg.Replace(clean, " ");//replace multi spaces with one space
                        // This returns the first matching index; -1 means not found or an
                        // exception.
                        if (clean.Contains(text)) return i;
                    }//end of if text token
                    i++;
                }//end of while throughout all tokens
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
            return -1;
        }//end of getTextTokenNumber

        public static int getTokenNumberStartText(List<Token> toks, String text)
        {
            Token tok = null;
            try
            {
                Int32 i = 0;
                while (i < toks.Count)
                { //find the text token starting with the text
                    tok = toks[i];
                    if (tok.tokenType == TokenType.TextToken)
                    {
                        String clean = tok.tokenText;
                        Regex reg = new Regex(@"\s+");
                        clean = reg.Replace(clean, " ");//replace multi spaces with one space
                        if (clean.StartsWith(text)) return i;
                    }//end of if text token
                    i++;
                }//end of while throughout all tokens
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
            return -1;
        }//end of getTokenNumberStartText

        /***
    * 06. getEbayRecords
   **/
        public static String getEbayRecords(List<Token> toks, String filePath)
        {
            String result = "CSV:";
            try
            {
                // If "Featured Items" is missing, this is -1 and the scan starts at token 0.
                Int32 startText = getTextTokenNumber(toks, "Featured Items");
                Int32 endText = getTextTokenNumber(toks, "Picture size:");
                StreamWriter tableF = new StreamWriter(filePath);
                Int32 i = startText + 1; //skip the start text
                String row = "";
                Int32 count = 0;
                String delim = "^^~";

                while (i < toks.Count)
                {
                    // Stopping one token before the "Picture size:" text leaves that label and the
                    // token just before it out. If the label is missing, endText is -1, this never
                    // matches, and the scan runs to the end of the list.
                    if (i == endText - 1) break;

                    if (toks[i].tokenName.ToLower().Equals("tr"))
                    { //a new row - write out the current one
                        if (!row.Equals(""))
                        {
                            tableF.WriteLine(row);
                            result = result + row + "\r\n";
                        }
                        row = "";
                    }//end of if end row
                    else if (toks[i].tokenName.ToLower().Equals("table"))
                    { //a new table - reset the cell count
                        // The cell count restarts for each table, so the first two cells of every
                        // table add no delimiter and only the third and later cells are delimited.
                        count = 0;
                    }//end of if table
                    else if (count > 2 && toks[i].tokenName.ToLower().Equals("img"))
                    { //capture image title
                        String text = utils.getAttribute("title", toks[i]);
                        row += text;
                    }//end of if img

                    else if (toks[i].tokenName.ToLower().Equals("th") || toks[i].tokenName.ToLower().Equals("td"))
                    {
                        count++;
                        if (count > 2) row += delim;
                    }//end of if a new cell

                    // This is a separate if rather than an else, so a text token is appended
                    // whatever tag check matched above.
                    if (toks[i].tokenType == TokenType.TextToken)
                    {
                        String text = toks[i].tokenText;
                        text = text.Replace("&quot;", "\"");
                        // These entities are removed, not decoded; only &quot; becomes a
                        // character.
                        text = text.Replace("&nbsp;", "");
                        text = text.Replace("&lt;", "");
                        text = text.Replace("&gt;", "");
                        text = text.Replace("&copy;", "");
                        row += text;
                    }//end of if text
                    i++;
                }//end of while
                if (!row.Equals("")) //the last row or record has no following tr or anchor
                {
                    tableF.WriteLine(row);
                    result += row;
                }

                tableF.Flush();
                tableF.Close();
            }//end of try
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return result;

        }//end of getEbayRecords

        /***
 * 05. getPlumberSurplusRecords
***/
        static Int32 tableRowCount = 0;
        public static String getPlumberSurplusRecords(List<Token> toks, String filePath)
        {
            String result = "CSV:";
            try
            {
                // This is the first text token starting with "End". If there is none, the value is
                // -1 and the scan starts at token 0.
                Int32 startText = getTokenNumberStartText(toks, "End"); //end of the body
                Int32 endText = getTextTokenNumber(toks, "Pages:");//the pagination links
                StreamWriter tableF = new StreamWriter(filePath);
                Int32 i = startText + 1; //skip the start text
                String row = "";
                bool first = false;
                bool isURL = false;
                Int32 count = 0;
                String delim = "^^~";

                String text;
                if (tableRowCount == 0)
                {
                    // The header is not written out here; it is flushed by the first anchor
                    // that follows an h2, or at the end of the scan.
                    row = "Description" + delim + "Make" + delim + "Color" + delim + "ListPrice" + delim + "OurPrice" + delim + "Savings";
                    tableRowCount = 1;
                }
                while (i < toks.Count)
                {
                    // As in getEbayRecords, the scan stops one token before the "Pages:" text. If
                    // that text is missing, it runs to the end of the list.
                    if (i == endText - 1) break;

                    if (toks[i].tokenName.ToLower().Equals("a"))//a new row - write out the current one
                    {
                        // Only an anchor after an h2 starts a new record, so other links inside a
                        // listing do not split it.
                        if (first)//check if its first
                        {
                            if (!row.Equals(""))
                            {
                                tableF.WriteLine(row);
                                result = result + row + "\r\n";
                            }
                            row = "";

                            // The next text, which is the link text, becomes the Description
                            // field.
                            isURL = true;
                            count = 0;
                        }

                    }//end of if end row
                    else if (toks[i].tokenName.ToLower().Equals("h2"))
                    {
                        first = true;
                    }//end of if h2
                    else if (toks[i].tokenName.ToLower().Equals("span"))
                    {
                        String cls = utils.getAttribute("class", toks[i]);
                        // Each value span raises count; later text is only kept once count is
                        // above 0, which skips text before the first value span.
                        if (cls.Equals("itemcolor") || cls.Equals("listprice") || cls.Equals("ourprice") || cls.Equals("savings")) count++;
                    }//end of if span

                    if (toks[i].tokenType == TokenType.TextToken)
                    {
                        text = toks[i].tokenText;
                        text = text.Replace("&quot;", "\"");
                        text = text.Replace("&nbsp;", "");
                        text = text.Replace("&lt;", "");
                        text = text.Replace("&gt;", "");
                        text = text.Replace("&copy;", "");

                        if (isURL)
                        {
                            row = row + text + delim;
                            isURL = false;
                            first = false;
                        }//end of is a url
                        else if (first)
                        {
                            row = row + text + delim;
                            first = false;
                        }//end of if text and it is the first one
                        else //maybe a second or third element
                        {
                            if (count > 0)
                            {
                                // Text ending in ":" is taken as a field label and dropped.
                                if (!text.EndsWith(":"))
                                {
                                    // A delimiter follows each value until the fourth value span.
                                    // From then on, text is appended bare, so Savings closes the
                                    // row.
                                    if (count < 4) row = row + text + delim; else row += text;
                                }//end of if not a label text
                            }//end of if a value span has been seen
                        }

                    }//end of if text
                    i++;
                }//end of while
                if (!row.Equals("")) //the last row or record has no following tr or anchor
                {
                    tableF.WriteLine(row);
                    result += row;
                }

                tableF.Flush();
                tableF.Close();
            }//end of try
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return result;

        }//end of getPlumberSurplusRecords

    }//end of SpExtractor class
}//end of namespace
