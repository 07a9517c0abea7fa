/*
 * Splits a page's text into a flat list of tokens in one left-to-right pass, which the constructor
 * runs. Characters collect in a shared buffer. A '<' closes any pending text token and opens a
 * start token, and a '>' closes the tag token and opens a text token, so the current token
 * alternates between tag and text. Comments, and script tags that have attributes, are captured
 * whole by jumping the index past their closing marker. Tokens with empty text are dropped, and an
 * exception ends the pass but keeps the tokens gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace brilaTro
{
    public class HtmFmURLStream
    {
        private long position;
        private char[] chars;
        private long len;
        /// <summary>
        /// Filled by the constructor in document order. Each token's offset is the index where it
        /// starts in the input: the '&lt;' for tags and the character after '&gt;' for text.
        /// </summary>
        public List<Token> tokens;

        public HtmFmURLStream(string streamAsString)
        {
            chars = null;
            position = 0;
            tokens = new List<Token>();
            init(streamAsString);
        }

        private void init(string streamAsString)
        {
            len = streamAsString.Length;
            chars = streamAsString.ToCharArray();
            StringBuilder content = new StringBuilder();
            Token tok = new Token(TokenType.TextToken, "", "", 0); //text before the first tag
            string tagName = "";
            int i = 0;
            try
            {
                while (i < chars.Length)
                {
                    // Carriage returns are dropped and line feeds become spaces, so a CRLF break
                    // turns into one space.
                    if (chars[i] == '\r')
                    {
                        i++;
                    }
                    else if (chars[i] == '\n')
                    {
                        content.Append(' ');
                        i++;
                    }
                    else if (chars[i] == '<') //look for tags 
                    {
                        // The text before the tag is trimmed and stored, and its name is its first
                        // word, so "Main street" gets the name "Main". Whitespace-only text is
                        // discarded.
                        if (tok != null && tok.tokenType == TokenType.TextToken)
                        {
                            string str = content.ToString().Trim();
                            string tStr = str;
                            int iend = str.IndexOf(' ');
                            if (iend != -1)
                            {
                                tStr = str.Substring(0, iend);
                            }
                            tok.tokenText = str;
                            tok.tokenName = tStr;
                            if (!tok.tokenText.Equals(""))
                            {
                                tokens.Add(tok);
                            }
                            content.Remove(0, content.Length);
                            tagName = "";
                        }
                        tok = new Token(TokenType.StartToken, "", "", i);
                        i++;
                    }
                    else if (chars[i] == '>') //look for tags 
                    {
                        // A stray '>' inside text emits nothing: the buffer keeps its text and
                        // only the text token's offset moves past the '>'.
                        if (tok != null && tok.tokenType != TokenType.TextToken)
                        {
                            string str = content.ToString();
                            string tStr = str;
                            // The name is cut at the first space, so "a href=x" gives the name
                            // "a". A leading slash, as in "/a", makes a stop token whose name
                            // keeps the slash.
                            int iend = str.IndexOf(' ');
                            if (iend != -1)
                            {
                                tStr = str.Substring(0, iend);
                            }
                            tok.tokenText = str.Trim();
                            tok.tokenName = tStr;
                            if (str.IndexOf('/') == 0)
                            {
                                tok.tokenType = TokenType.StopToken;
                            }
                            if (!tok.tokenText.Equals(""))
                            {
                                tokens.Add(tok);
                            }
                            content.Remove(0, content.Length);
                            tagName = "";
                        }
                        tok = new Token(TokenType.TextToken, "", "", i + 1);
                        i++;
                    }
                    else
                    {
                        // Inside a tag this runs on the first character after a space, so for
                        // "<!-- hi -->" the buffer "!-- " sets tagName to "!--" when 'h' is reached,
                        // or right after "!--" when no space follows it.
                        if (tok.tokenType != TokenType.TextToken && (tagName.Equals("")) && (content.ToString().EndsWith(" ") || content.ToString().Equals("!--")))
                        {
                            tagName = content.ToString().Trim();
                            if (tagName.Equals("!--"))
                            {
                                // The comment text runs from the '<' up to but not including
                                // "-->", here "<!-- hi ", and the index jumps past the marker.
                                // With no closing marker the index stays where it is, the empty
                                // token is dropped, and the rest is read as text.
                                int iend = streamAsString.IndexOf("-->", (int) tok.Offset);
                                tok.tokenName = "!--";
                                if (iend != -1)
                                {
                                    tok.tokenText = streamAsString.Substring((int) tok.Offset, iend - (int) tok.Offset);
                                }
                                else
                                {
                                    iend = i - 3;
                                }
                                i = iend + 3;
                                if (!tok.tokenText.Equals(""))
                                {
                                    tokens.Add(tok);
                                }
                                content.Remove(0, content.Length);
                                tagName = "";
                                tok = new Token(TokenType.TextToken, "", "", i);
                                continue;
                            }
                            if (tagName.Equals("script"))
                            {
                                // The match ignores case. The text runs from the '<' to just
                                // before "/script", so it ends with the closing tag's '<', and the
                                // index lands on that tag's '>', which then starts a text token. A
                                // "<script>" tag with no attributes never gets here, because no
                                // space follows its name, so it comes out as an ordinary start
                                // tag.
                                int iend = streamAsString.IndexOf("/script", (int) tok.Offset, StringComparison.CurrentCultureIgnoreCase);
                                tok.tokenName = "script";
                                if (iend != -1)
                                {
                                    tok.tokenText = streamAsString.Substring((int) tok.Offset, iend - (int) tok.Offset);
                                }
                                else
                                {
                                    iend = i - 7;
                                }
                                i = iend + 7;
                                if (!tok.tokenText.Equals(""))
                                {
                                    tokens.Add(tok);
                                }
                                content.Remove(0, content.Length);
                                tagName = "";
                                tok = new Token(TokenType.TextToken, "", "", i);
                                continue;
                            }
                        }

                        content.Append(chars[i]);
                        i++;
                    }
                }

                // Trailing text after the last tag is flushed here. An unclosed final tag is not
                // emitted.
                if (tok.tokenType == TokenType.TextToken)
                {
                    tok.tokenText = content.ToString();
                    tok.tokenText = tok.tokenText.Trim();
                    if (!tok.tokenText.Equals(""))
                    {
                        tokens.Add(tok);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        protected List<string> getTokenNames()
        {
            return null;
        }
    }
}
