/*
 * Three static helpers that share no state. getFileNameFmSrc keeps the text after the last slash
 * or backslash. getAttribute pulls a quoted attribute value out of a token's text and returns it
 * lower-cased. downLoadFile copies the body of a URL into a file and prints any error to the
 * console.
 */
using System;
using System.IO;

namespace brilaTro
{
    public class utils
    {
        /// <summary>
        /// Example: "a/b\c.png" has its last separator at index 3, so Substring(4, 5) gives
        /// "c.png". Text with no separator is returned as it is, and a trailing separator gives "".
        /// </summary>
        public static string getFileNameFmSrc(string src) {
            int ind = src.LastIndexOfAny(new char[] { '/', '\\' });
            if (ind != -1) {
                return src.Substring(ind + 1, src.Length - ind - 1);
            }
            return src;
        }

        public static string getAttribute(string att, Token tok) {
            string tokTxt = tok.tokenText;
            // Line breaks become spaces and runs of white space shrink to one, so the split below
            // counts words and the quote offsets below fall where expected.
            tokTxt = tokTxt.Replace('\r', ' ');
            tokTxt = tokTxt.Replace('\n', ' ');
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\s+");
            tokTxt = reg.Replace(tokTxt, " ");            
            String[] sp = tokTxt.Split(' ');
            if (sp.Length <= 1) return "";  //that tok was the img name itself
            Console.WriteLine("tok text =" + tokTxt);
            // IndexOf matches the first place att occurs as text in the token.
            int attInd = tokTxt.IndexOf(att);
            if (attInd != -1) {//found attribute

                int nextInd = tokTxt.IndexOf('"', attInd + att.Length + 1);
                // A value is read only when the quote comes right after one character following
                // the name, as in att="v". Example: in <img src="A.png"> with att "src", attInd is
                // 5 and the quote is at 9, the closing quote at 15, so Substring(10, 5) gives
                // "A.png" and the result is "a.png".
                if (nextInd != -1 && nextInd == (attInd + att.Length + 1)) {
                    nextInd = tokTxt.IndexOf('"', attInd + att.Length + 2);
                    return tokTxt.Substring(attInd + att.Length + 2, nextInd - attInd - att.Length - 2).Trim().ToLower();
                }
                else {
                    nextInd = tokTxt.IndexOf('\'', attInd + att.Length + 1);
                    if (nextInd != -1 && nextInd == (attInd + att.Length + 1)) {   //this must be "single quoted"value for attribute
                        nextInd = tokTxt.IndexOf('\'', attInd + att.Length + 2);
                        return tokTxt.Substring(attInd + att.Length + 2, nextInd - attInd - att.Length - 2).Trim().ToLower();
                    }                    
                }
            }
            // A missing name, an unquoted value or spaces around '=' all give "".
            return "";
        }

        public static void downLoadFile(string uri, string filePath) {            
            try {
                // FileMode.Create makes or empties the file before the request is opened, so a
                // failed request leaves an empty file.
                System.IO.FileStream str = new System.IO.FileStream(filePath, System.IO.FileMode.Create);
                System.IO.BinaryWriter w = new System.IO.BinaryWriter(str);

                System.Net.WebClient wb = new System.Net.WebClient();
                System.IO.Stream stream = wb.OpenRead(uri);
                System.IO.BinaryReader sr = new System.IO.BinaryReader(stream);

                byte[] buf = new byte[4000];
                int read;
                // Read returns 0 at the end of the stream, and only the bytes actually read are
                // written.
                while ((read = sr.Read(buf, 0, 4000)) != 0) {
                    w.Write(buf, 0, read);
                }
                w.Flush();
                w.Close();
                Console.WriteLine("Done wtiting");
                stream.Close();
                sr.Close();
            }
            catch (Exception e) {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }
    }
}
