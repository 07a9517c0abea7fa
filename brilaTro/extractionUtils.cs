/*
 * Pulls structured data out of token lists that represent HTML pages, with a dictionary file
 * supplying the words to recognise. loadContactWords fills six static word sets, and
 * getContactsFMTable reads two of them, so the loader has to run first or the lookups fail on
 * unset fields. Each extraction method walks the tokens once or twice and decides what a text
 * token means from the tags just before it, kept as the previous token, its name, or a three-name
 * window. Results go to files or a returned string, and most methods print errors to the console
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace brilaTro
{
    public class extractionUtils
    {
        /// <summary>
        /// Static, so one loaded dictionary is shared by every caller until the next load replaces
        /// it.
        /// </summary>
        private static ObvitecHashSet contactWords;
        private static ObvitecHashSet Departments;

        private static ObvitecHashSet personFirstNames;
        private static ObvitecHashSet personSurNames;
        private static ObvitecHashSet organisationWords;
        private static ObvitecHashSet miscWords;

        /// <summary>
        /// Builds fresh sets on every call, so loading again drops all previously loaded words
        /// instead of merging with them.
        /// </summary>
        private static void extractionUtilsInit() {
            contactWords = new ObvitecHashSet();
            Departments = new ObvitecHashSet();
            
            personFirstNames = new ObvitecHashSet();
            personSurNames = new ObvitecHashSet();
            organisationWords = new ObvitecHashSet();
            miscWords = new ObvitecHashSet();
        }

        /// <summary>
        /// The file is split into sections by lines beginning with a row of '#' characters; each
        /// separator moves to the next set: 1 contact words, 2 first names, 3 surnames, 4
        /// organisation words, 5 misc words, 6 departments. Lines before the first separator or
        /// after the sixth section go nowhere.
        /// </summary>
        public static void loadContactWords(string dictFile){
            extractionUtilsInit();
            try {
                StreamReader r = new StreamReader(dictFile);
                string line;
                int ind=0;
                while ((line = r.ReadLine()) != null) {
                    // The empty check runs before trimming, so only truly empty lines are skipped
                    // here.
                    if (line.Equals("")) continue;
                    if (line.StartsWith("##################")) {
                        ind++;
                        continue;
                    }
                    // Entries are stored lowercased and trimmed, and the Contains check keeps
                    // duplicates out of each set.
                    line = line.ToLower();
                    line = line.Trim();
                    if (ind == 1 && !contactWords.Contains(line))
                        contactWords.Add(line);
                    else if (ind == 2 && !personFirstNames.Contains(line))
                        personFirstNames.Add(line);
                    else if (ind == 3 && !personSurNames.Contains(line))
                        personSurNames.Add(line);
                    else if (ind == 4 && !organisationWords.Contains(line))
                        organisationWords.Add(line);
                    else if (ind == 5 && !miscWords.Contains(line))
                        miscWords.Add(line);
                    else if (ind == 6 && !Departments.Contains(line))
                        Departments.Add(line);
                }
                r.Close();
                Console.WriteLine("Done Reading Standard Contact words!!!");
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Image file names are written to title.txt followed by two tabs, and the text after a
        /// "strong" token ends the line, so the file pairs image names with the titles that follow
        /// them. The method returns true whenever it finishes; errors are not caught.
        /// </summary>
        public static bool getImagesNTitlesFmTTable(List<Token> toks, string imgFolder, string nurl) {
            DirectoryInfo d = new DirectoryInfo(imgFolder);
            bool folderCreated = false;
            List<string> titles = new List<string>();
            string prevTok = "";
            Directory.CreateDirectory(imgFolder);
            StreamWriter w = new StreamWriter(imgFolder + "/title.txt");
            for (int i = 0; i < toks.Count; i++) {
                Token t = toks[i];
                if (t.tokenName.ToLower().Equals("img")) {
                    if (!folderCreated && !d.Exists) {
                        d.Create();
                        folderCreated = true;
                    }
                    else {
                        string src = utils.getAttribute("src", t);
                        // Relative src values are resolved against the page address nurl, so
                        // "pics/a.jpg" on a page under a site root becomes an absolute URL before
                        // downloading.
                        Uri orig = new Uri(nurl);

                        string fileNm = utils.getFileNameFmSrc(src);
                        w.Write(fileNm + "\t\t");
                        Uri url = new Uri(orig, src);
                        utils.downLoadFile(url.AbsoluteUri, imgFolder + "/" + fileNm);
                    }
                }
                // prevTok holds the lowercased name of the token just before, so only text that
                // directly follows a "strong" token counts as a title.
                if (prevTok.Equals("strong") && t.tokenType == TokenType.TextToken) {
                    titles.Add(t.tokenText);
                    w.WriteLine(t.tokenText);
                }
                prevTok = t.tokenName.ToLower();
            }
            w.Flush();
            w.Close();
            return true;
        }


        /// <summary>
        /// Dumps every token with its index, type, name and text; text tokens get an extra "Text="
        /// line.
        /// </summary>
        public static void printTokens(List<Token> toks, string filePath) {
            try {
                StreamWriter w = new StreamWriter(filePath);
                for (int i = 0; i < toks.Count; i++) {
                    w.WriteLine(i + "..Type=" + toks[i].tokenType + " Tag=" + toks[i].tokenName + "  aii=" + toks[i].tokenText);
                    if (toks[i].tokenType == TokenType.TextToken)
                        w.WriteLine("Text=" + toks[i].tokenText);
                }
                w.Flush();
                w.Close();
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
            }
        }
        public static void printTable(List<Token> toks, string filePath) {
            try {
                StreamWriter w = new StreamWriter(filePath);
                Token cur = null;
                Token prev = null;
                for (int i = 0; i < toks.Count; i++) {
                    cur = toks[i];
                    // Only a text token immediately after a token named "td" is written, which
                    // gives one line per cell that starts with text.
                    if (prev != null && prev.tokenName.ToLower().Equals("td") && cur.tokenType == TokenType.TextToken)
                        w.WriteLine(cur.tokenText);
                    prev = cur;
                }
                w.Flush();
                w.Close();
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// The first pass collects field names; the second writes one row per table. seq is the
        /// lowercased concatenation of three consecutive token names and is only computed from i =
        /// 4, so when token i is checked it describes tokens i-3 to i-1.
        /// </summary>
        public static void convertNameValueToCSV(List<Token> toks, string filePath) {
            try {
                StreamWriter w = new StreamWriter(filePath);
                Token cur = null;
                StringCollection names = new StringCollection();
                string seq = "";
                for (int i = 0; i < toks.Count; i++) {
                    cur = toks[i];
                    // A text token after tr, td, b is a field name, as in a bold label in a row's
                    // first cell; each name is kept once, in first-seen order.
                    if (seq.Equals("trtdb") && cur.tokenType == TokenType.TextToken && !names.Contains(cur.tokenText)) {
                        names.Add(cur.tokenText);
                    }
                    if (i > 3) {
                        seq = (toks[i - 2].tokenName + toks[i - 1].tokenName + toks[i].tokenName);
                        seq = seq.ToLower();
                    }
                }
                // The names become the header line, comma-separated.
                for (int i = 0; i < names.Count; i++) {
                    string tex = names[i];
                    if (i != names.Count - 1)
                        w.Write(tex + ",");
                    else
                        w.WriteLine(tex);
                }
                string nam = "";
                string val = "";
                List<string> recValues = new List<string>();
                char[] splitter = { '~' };


                for (int i = 0; i < toks.Count; i++) {
                    cur = toks[i];
                    if (seq.Equals("trtdb") && cur.tokenType == TokenType.TextToken) {
                        nam = cur.tokenText;
                    }
                    else if (seq.Equals("/b/tdtd") && cur.tokenType == TokenType.TextToken) {
                        recValues.Add(nam + "~" + cur.tokenText);
                    }
                    else if (seq.Equals("/tdtdb") && cur.tokenType == TokenType.TextToken) {
                        recValues.Add(nam + "~" + cur.tokenText);
                    }
                    // At each table end one value is written per header name in header order: the
                    // first stored value with that name, or "-NIL-" if none, each followed by the
                    // "???????" separator. The stored pairs are then cleared so the next table
                    // starts empty.
                    if (cur.tokenName.ToLower().Equals("/table")) {
                        for (int j = 0; j < names.Count; j++) {
                            string findThis = names[j];
                            val = "-NIL-";
                            for (int k = 0; k < recValues.Count; k++) {
                                String[] ss = recValues[k].Split(splitter);
                                if (findThis.Equals(ss[0])) {
                                    val = ss[1];
                                    break;
                                }
                            }
                            w.Write(val + "???????");
                        }
                        recValues.Clear();
                        w.WriteLine("");
                    }
                    if (i > 3) {
                        seq = (toks[i - 2].tokenName + toks[i - 1].tokenName + toks[i].tokenName);
                        seq = seq.ToLower();
                    }
                }
                w.Flush();
                w.Close();

            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Trims, then drops one trailing '.' or ':' and trims again: "Phone: " gives "Phone",
        /// "Fax. :" gives "Fax.".
        /// </summary>
        private static string Clean(string ins) {
            ins = ins.Trim();
            if (ins.EndsWith(".") || ins.EndsWith(":")) {
                ins = ins.Substring(0, ins.Length - 1);
                ins = ins.Trim();
            }

            return ins;
        }


        /// <summary>
        /// Builds a flat list of alternating labels and values from contact tables, joins it with
        /// "^~^" and also writes the list and the result to filePath. isContiguous means a label
        /// has just been stored, so the next finished cell is its value.
        /// </summary>
        public static string getContactsFMTable(List<Token> toks, string filePath) {
            string ret = "";
            string cellSoFar = "";
            bool rowFound = false;
            bool isContiguous = false;
            string associator = "^~^";
            List<string> recValues = new List<string>();
            try {

                StreamWriter w = new StreamWriter(filePath);

                for (int i = 0; i < toks.Count; i++) {
                    Token cur = toks[i];
                    string toktex = cur.tokenName.ToLower();

                    // A new table ends any pending cell; if a label was waiting, that cell is
                    // stored as its value.
                    if (cur.tokenType == TokenType.StartToken && toktex.Equals("table")) {
                        if (isContiguous)
                            recValues.Add(Clean(cellSoFar));//only if the cell we are leaving has some seriously meaningful info we add it up
                        isContiguous = false;
                        continue;
                    }
                    else if (cur.tokenType == TokenType.StopToken && toktex.Equals("/table")) {
                        //nothing
                    }
                    else if (rowFound && cur.tokenType == TokenType.StartToken && (toktex.Equals("td") || toktex.Equals("th"))) {
                        cellSoFar = Clean(cellSoFar);
                        //we are going on to new column...store this somewhere
                        if (contactWords.contains(cellSoFar)) {
                            recValues.Add(cellSoFar);
                            isContiguous = true;
                        }
                        cellSoFar = "";
                        continue;
                    }
                    else if (cur.tokenType == TokenType.TextToken)
                        cellSoFar += cur.tokenText;
                    else if (cur.tokenType == TokenType.StartToken && (toktex.Equals("tr"))) {
                        cellSoFar = Clean(cellSoFar);
                       

                        if (isContiguous)
                            recValues.Add(cellSoFar);
                        else {
                            if (Departments.contains(cellSoFar)) {
                                recValues.Add("Department");
                                recValues.Add(cellSoFar);
                                isContiguous = true;
                            }
                        }                        
                        rowFound = true;
                        cellSoFar = "";
                    }
                }
                // Even positions hold labels. A label-position entry that is not a contact word
                // but starts with "mobile" is split after its six letters: "Mobile0123" gives
                // "Mobile^~^0123^~^". Every other entry except the last is followed by the
                // separator.
                for (int i = 0; i < recValues.Count; i++) {                    
                    if (i % 2 == 0 && !contactWords.contains(recValues[i]) && recValues[i].ToLower().StartsWith("mobile")) {
                        ret += "Mobile" + associator;
                        ret += (recValues[i].Substring(6, recValues[i].Length - 6) + associator);
                    }
                    else if (i != recValues.Count - 1)
                        ret += (recValues[i] + associator);
                    else
                        ret += (recValues[i]);
                }

                
                w.WriteLine("----------------Extracted---------------");
                for (int i = 0; i < recValues.Count; i++) {
                    w.WriteLine(recValues[i]);
                }
                w.WriteLine("----------------ret---------------");
                w.WriteLine(ret);
                w.Flush();
                w.Close();
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
            // If an exception is caught before the join, for example when the word sets were never
            // loaded, ret is still empty.
            return ret;
        }
    }
}
