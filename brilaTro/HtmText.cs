/*
 * Reads one fetched page through the tokens of HtmFmURLStream: its visible text with a line break
 * at each block boundary, its meta tags, its title and its links with the text around them, and
 * the result links of a search-engine page. No member throws or returns null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace brilaTro
{
    public class HtmText : HtmFmURLStream
    {
        /// <summary>
        /// Tag names that end a line of text in convertToTextBB; both the opening and the closing
        /// tag count, because tagOf strips the slash.
        /// </summary>
        private static readonly string[] blockTags = { "br", "p", "div", "li", "ul", "ol", "dl", "dt", "dd", "tr", "table", "tbody", "thead", "h1", "h2", "h3", "h4", "h5", "h6", "hr", "address", "blockquote", "pre", "form", "section", "article", "header", "footer", "body" };
        /// <summary>
        /// The attribute must start the tag text or follow whitespace, so a name such as data-href
        /// is not taken. Group 1 holds a double-quoted value, group 2 a single-quoted value and
        /// group 3 an unquoted run up to the next whitespace.
        /// </summary>
        private static readonly Regex hrefReg = new Regex("(?:^|\\s)href\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s]+))", RegexOptions.IgnoreCase);

        /// <summary>
        /// A null page is read as an empty one, so the token list is empty and every reader returns
        /// an empty result.
        /// </summary>
        public HtmText(string page)
            : base(page ?? "")
        {
        }

        public List<Token> getTokenList()
        {
            return tokens;
        }

        // lower-case tag name without its slashes, so "/TD" and "br/" give "td" and "br"
        private static string tagOf(Token tok)
        {
            return tok.tokenName.Trim('/').ToLower();
        }

        // decoded text of each text token that a browser shows (null for the others), with
        // whitespace runs as single spaces and no field separator
        private string[] visibleTexts()
        {
            string[] texts = new string[tokens.Count];
            // Names the script, style or title element whose text is being skipped, or is empty
            // when nothing is hidden; nested elements are not counted, so the first matching stop
            // tag ends the hiding.
            string hidden = "";
            for (int i = 0; i < tokens.Count; i++)
            {
                Token tok = tokens[i];
                string tag = tagOf(tok);
                if (tok.tokenType == TokenType.StartToken && (tag.Equals("script") || tag.Equals("style") || tag.Equals("title")) && !tok.tokenText.StartsWith("<"))
                {
                    hidden = tag;
                }
                else if (tok.tokenType == TokenType.StopToken && tag.Equals(hidden))
                {
                    hidden = "";
                }
                else if (tok.tokenType == TokenType.TextToken && hidden.Equals(""))
                {
                    string text = WebUtility.HtmlDecode(tok.tokenText).Replace('\u00a0', ' ').Replace("^^~", " ");
                    // Whitespace-only text becomes "" rather than null, so callers test for both.
                    texts[i] = Regex.Replace(text, "\\s+", " ").Trim();
                }
            }
            return texts;
        }

        public string convertToTextBB()
        {
            StringBuilder sb = new StringBuilder();
            string[] texts = visibleTexts();
            // True at the start and right after a break, so a run of block tags such as "</p><p>"
            // gives a single break, and nothing gives a break before the first text:
            // "<p>a</p><p>b</p>" yields "a\r\nb".
            bool lineStart = true;
            for (int i = 0; i < tokens.Count; i++)
            {
                if (texts[i] != null && !texts[i].Equals(""))
                {
                    sb.Append(lineStart ? texts[i] : " " + texts[i]);
                    lineStart = false;
                }
                else if (tokens[i].tokenType != TokenType.TextToken && !lineStart && Array.IndexOf(blockTags, tagOf(tokens[i])) != -1)
                {
                    sb.Append("\r\n");
                    lineStart = true;
                }
            }
            // Drops the break that a closing block tag after the last text leaves.
            return sb.ToString().TrimEnd();
        }

        public List<string> getMeta()
        {
            List<string> metas = new List<string>();
            foreach (Token tok in tokens)
            {
                if (tok.tokenType == TokenType.StartToken && tagOf(tok).Equals("meta"))
                {
                    // The whole tag text is kept, one entry per meta tag, with its line breaks
                    // turned into spaces.
                    metas.Add(tok.tokenText.Replace("\r", " ").Replace("\n", " "));
                }
            }
            return metas;
        }

        public string getTitle()
        {
            StringBuilder sb = new StringBuilder();
            bool inTitle = false;
            foreach (Token tok in tokens)
            {
                // The first title start tag opens the title and the next title tag ends the scan;
                // a stray closing tag seen first only keeps inTitle false.
                if (tok.tokenType != TokenType.TextToken && tagOf(tok).Equals("title"))
                {
                    if (inTitle)
                        break;
                    inTitle = tok.tokenType == TokenType.StartToken;
                }
                else if (tok.tokenType == TokenType.TextToken && inTitle)
                {
                    sb.Append(WebUtility.HtmlDecode(tok.tokenText) + " ");
                }
            }
            // The spaces appended after each piece are collapsed here, and the result is empty
            // when the page has no title.
            return Regex.Replace(sb.ToString(), "\\s+", " ").Trim();
        }

        public List<semLink> getSemLinks()
        {
            List<semLink> links = new List<semLink>();
            string[] texts = visibleTexts();
            string left = "";
            for (int i = 0; i < tokens.Count; i++)
            {
                if (texts[i] != null && !texts[i].Equals(""))
                {
                    // Updated before the link test, so left is the last visible text before the a
                    // tag, which may be the text of the previous link.
                    left = texts[i];
                }
                if (tokens[i].tokenType != TokenType.StartToken || !tagOf(tokens[i]).Equals("a"))
                {
                    continue;
                }
                Match m = hrefReg.Match(tokens[i].tokenText);
                if (!m.Success)
                {
                    continue;
                }
                string href = m.Groups[1].Success ? m.Groups[1].Value : (m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
                StringBuilder inner = new StringBuilder();
                int j = i + 1;
                // The link text runs to the next tag named a, whether it opens or closes.
                for (; j < tokens.Count && (tokens[j].tokenType == TokenType.TextToken || !tagOf(tokens[j]).Equals("a")); j++)
                {
                    if (texts[j] != null && !texts[j].Equals(""))
                        inner.Append(texts[j] + " ");
                }
                string right = "";
                // Entries of "" leave right empty and the search goes on, so right is the first
                // non-empty visible text after the closing tag.
                for (int k = j + 1; k < tokens.Count && right.Equals(""); k++)
                {
                    if (texts[k] != null)
                        right = texts[k];
                }
                links.Add(new semLink(href.Trim(), inner.ToString().Trim(), left, right));
            }
            return links;
        }

        public List<string> getFilteredSELinks(string engine)
        {
            List<string> res = new List<string>();
            // Only these four exact, case-sensitive engine names give a domain, such as
            // "google.com"; any other name returns an empty list.
            string domain = engine.Equals("Google") || engine.Equals("Bing") || engine.Equals("Yahoo") || engine.Equals("Ask") ? engine.ToLower() + ".com" : "";
            if (domain.Equals(""))
            {
                return res;
            }
            foreach (semLink sl in getSemLinks())
            {
                string link = sl.link;
                int wrapped = link.IndexOf("/**http");
                if (wrapped != -1)
                {
                    link = Uri.UnescapeDataString(link.Substring(wrapped + 3));
                }
                // Only plain http links are kept.
                if (!link.StartsWith("http://"))
                {
                    continue;
                }
                string host = myHTTPWR.getAuthority(link + "/").Substring(7).TrimEnd('/').ToLower();
                int port = host.IndexOf(':');
                if (port != -1)
                {
                    host = host.Substring(0, port);
                }
                if (!host.Equals(domain) && !host.EndsWith("." + domain))
                {
                    res.Add(link);
                }
            }
            return res;
        }

        public List<string> getLinkFollowedByStringSR(string s)
        {
            // Exact, case-sensitive comparison with the link text; the next method compares only
            // its start.
            return linksWhoseText(delegate(string text) { return text.Equals(s); });
        }

        public List<string> getLinkFollowedByStartStringSR(string s)
        {
            return linksWhoseText(delegate(string text) { return text.StartsWith(s); });
        }

        // the raw href of each link whose text passes the test, in document order
        private List<string> linksWhoseText(Predicate<string> test)
        {
            List<string> res = new List<string>();
            // Parses the links again on each call; the href goes out untrimmed of wrappers, unlike
            // in getFilteredSELinks.
            foreach (semLink sl in getSemLinks())
            {
                if (test(sl.contextIn))
                    res.Add(sl.link);
            }
            return res;
        }
    }
}
