/*
 * Fetches one page per instance and turns it into a result string plus a list of absolute
 * follow-up links. The caller fills the fields (url, mode, filters, credentials, logger,
 * contactRule) and then calls processWebPage. That method requests the page and reads its robots
 * meta tags. It then runs either the structured extractor or the key-word filter and contact rule,
 * and keeps the links whose context passes the filter, resolved against the page URL. A URL ending
 * in .txt is read as a robots file and parsed into excludes instead; done marks the end of the
 * call and doneOK only a successful one.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace brilaTro
{
	class myHTTPWR
	{
		internal enum opMode
		{
			native,
			Structured,
			SemiStructured,
			UnStructured
		}

		internal opMode mode;//0-native,1-structured,2-semi,3-unstructured
		internal ContactRule contactRule;
		internal string url;
		internal string pageTitle;
		internal List<string> alinks;
		List<semLink> slnks;
		internal bool doneOK;
		internal bool noOffsiteLinks;
		internal bool isOffsiteLink;
		/// <summary>
		/// Passed unchanged to SpExtractor.Extract in every mode but native; the constructor sets
		/// it to 2.
		/// </summary>
		internal int extractionSelectNum;
		internal string content_length;
		internal string errorMsg = "";
		internal string userName = "";
		internal string userPwd = "";
		internal string userNameProxy = "";
		internal string userPwdProxy = "";
		internal string proxyAdd = "";
		internal int portProxy = 80;
		internal TextWriter logger;
		string email = "";
		/// <summary>
		/// Result built by processWebPage, with fields joined by "^^~"; it stays null when a
		/// noindex page has no mail links.
		/// </summary>
		internal string trans;
		/// <summary>
		/// Null until a robots file is parsed; each parse replaces it with the values from the
		/// relevant agent group.
		/// </summary>
		internal List<string> excludes;
		internal bool useBasicAuth = false;
		internal bool useDate = false;
		internal DateTime lastPageMod;
		internal bool useProxy = false;
		internal List<string> pageMustWords;//for page text filter pageFilterText
		/// <summary>
		/// True lets a page through when any key word appears; false needs all of them.
		/// </summary>
		internal bool pageFilterTextConditionOr = true;
		internal ObvitecHashSet urlsDone;
		internal bool done;
		/// <summary>
		/// When several context flags are set, Equal takes precedence over Start, and Start over
		/// Contains.
		/// </summary>
		internal bool ContextStartOn;
		internal bool ContextEqualOn;
		internal bool ContextContainsOn;
		/// <summary>
		/// Compared with each link's inner text, left context and right context in
		/// getContextFilteredLinks.
		/// </summary>
		internal List<string> ContextInner;
		internal List<string> ContextLeft;
		internal List<string> ContextRight;
		internal bool _chkPageText;
		internal bool _chkMeta;
		internal bool _chkUrl;
		/// <summary>
		/// Gathers the page's meta tags one per line; it is never cleared, so a second
		/// processWebPage call appends to it.
		/// </summary>
		internal string sMeta;



		/// <summary>
		/// Leaves contactRule and logger null; processWebPage always locks logger, and locks
		/// contactRule in native mode, and a null there throws into its catch.
		/// </summary>
		internal myHTTPWR()
		{
			this.alinks = new List<string>();
			this.content_length = "";
			this.doneOK = false;
			this.extractionSelectNum = 2;
			this.excludes = null;
			this.contactRule = null;
			this.ContextInner = new List<string>();
			this.ContextLeft = new List<string>();
			this.pageMustWords = new List<string>();
			this.ContextRight = new List<string>();
			noOffsiteLinks = false;
			this.sMeta = "";
		}

		//TEXT FILTER
		private bool pageTextFilterOK(string pageText)
		{

			// Entry 0 of pageMustWords is never compared (the loops start at 1), so a list with
			// one entry passes every page.
			if (this.pageMustWords.Count == 1)
				return true;

			char[] tokens = { ' ' };
			// Words come from splitting on single spaces and must match exactly after
			// lower-casing, so "contact," does not match "contact".
			string[] textWords = pageText.ToLower().Split(tokens);

			// Example: must words ["k","price","contact"] and text "Contact us" pass in OR mode on
			// "contact" but fail in AND mode on "price".
			if (this.pageFilterTextConditionOr == true)
			{

				for (int i = 1; i < this.pageMustWords.Count; i++)
				{
					for (int c = 0; c < textWords.Length; c++)
					{
						if (textWords[c].Equals(this.pageMustWords[i].ToLower()))
						{
							return true;
						}
					}
				}
				return false;
			}
			else
			{

				for (int i = 1; i < this.pageMustWords.Count; i++)
				{
					bool found = false;
					for (int c = 0; c < textWords.Length; c++)
					{
						if (textWords[c].Equals(this.pageMustWords[i].ToLower()))
						{
							found = true;
							break;
						}
					}

					if (found == false)
						return false;
				}

			}

			return true;
		}

		//ROBOTS.TXT

		private void parseRobotsFile(string fileAsString)
		{

			// Reads the file line by line and adds the value after ':' of each non-comment,
			// non-allow line in a relevant group to excludes; a blank line ends the group. A
			// "user-agent: *" line, or any line whose value is googlebot, makes the group
			// relevant. Example: "User-agent: *", "Disallow: /private", blank, "User-agent: x",
			// "Disallow: /y" gives ["/private"].
			int start = 0;
			int end = 0;
			string line = "";
			char[] tokens = { ':' };
			this.excludes = new List<string>();

			bool rulesOn = true;
			bool relevantAgent = false;
			// The line ending is chosen once for the whole file: '\n' when no '\r' occurs,
			// otherwise "\r\n"; start then advances by 1 or 2 to match.
			bool unixLines = fileAsString.IndexOf('\r', start) == -1;
			do
			{
				if (unixLines)
				{
					end = fileAsString.IndexOf('\n', start);
				}
				else
				{
					end = fileAsString.IndexOf("\r\n", start);
				}

				// Handles a last line with no terminator; a file with no line break at all reaches
				// here with start 0 and yields no excludes.
				if (start != 0 && end == -1)
				{
					line = fileAsString.Substring(start, fileAsString.Length - start);
					line = line.ToLower().Trim();
					if (line.Equals(""))
					{
						return;
					}

					if (rulesOn == true &&
						!line.StartsWith("#"))
					{
						string[] split = line.Split(tokens);
						if (relevantAgent == true)
						{
							this.excludes.Add(split[1].Trim());
						}
					}
				}

				if (end != -1)
				{
					line = fileAsString.Substring(start, end - start);

					line = line.ToLower().Trim();

					// A blank line closes the current group, so later rules apply only after a new
					// relevant user-agent line.
					if (line.Equals(""))
					{
						rulesOn = true;
						relevantAgent = false;
						start = unixLines ? end + 1 : end + 2;
						continue;
					}

					// Stored values are lower-cased and trimmed; comment lines and allow lines
					// never reach excludes.
					if (rulesOn == true &&
						!line.StartsWith("#") &&
						!line.ToLower().StartsWith("allow")
						)
					{


						string[] split = line.Split(tokens);
						if (relevantAgent == false
							&& split[0].Trim().Equals("user-agent")
							&& split[1].Trim().Equals("*") ||
							split[1].Trim().Equals("googlebot"))
						{
							relevantAgent = true;
							start = unixLines ? end + 1 : end + 2;
							continue;
						}
						else
						{
							if (relevantAgent == true)
							{
								this.excludes.Add(split[1].Trim());
							}

						}

					}
					start = unixLines ? end + 1 : end + 2;
				}
			} while (end != -1);
		}

		private static string getAbsoluteURI(string baseURI, string rel)
		{
			string uri = "";

			baseURI = baseURI.Trim();
			rel = rel.Trim();
			if (getAuthority(baseURI).Equals(baseURI + "/")) baseURI = baseURI + "/"; //a bare host is its own root
			if (getRelPath(rel).Equals(""))
			{
				if (!getRelQuery(rel).Equals(""))
				{
					uri = getFilePath(baseURI);
					uri = uri + '?' + getRelQuery(rel);
				}
				else
				{
					uri = getFilePath(baseURI);
					string bQ = getRelQuery(baseURI);
					if (!bQ.Equals(""))
					{
						uri = uri + '?' + bQ;
					}
					string bF = getRelFragment(baseURI);
					if (!bF.Equals(""))
					{
						uri = uri + '#' + bF;
					}

				}

			}
			else
			{
				if (getRelPath(rel).StartsWith("/"))
				{
					uri = merge(getAuthority(baseURI), rel);
					// Dot segments are removed from the whole joined URI; the scheme and host stay.
					uri = remove_dot_segments(uri);

				}
				else
				{
					uri = merge(getRelPath(baseURI), rel.Split('?', '#')[0]);
					uri = remove_dot_segments(uri);
					string relQ = getRelQuery(rel);
					if (!relQ.Equals(""))
					{
						uri = uri + '?' + relQ;
					}

					string relF = getRelFragment(rel);
					if (!relF.Equals(""))
					{
						uri = uri + '#' + relF;
					}


				}

			}

			return uri;
		}

		/// <summary>
		/// Moves segments from input to output one at a time. It drops leading "./" and "../",
		/// turns "/./" into "/", and for "/../" cuts the last segment off output. Example
		/// "/a/b/../c": output takes "/a" and "/b", then input becomes "/c" and output drops "/b",
		/// then "/c" is taken, giving "/a/c".
		/// </summary>
		internal static string remove_dot_segments(string path)
		{
			StringBuilder input = new StringBuilder(path);
			StringBuilder output = new StringBuilder();
			while (input.Length != 0)
			{
				if (input.ToString().StartsWith("../") || input.ToString().StartsWith("./"))
				{
					if (input.ToString().StartsWith("../"))
					{
						input.Remove(0, 3);
					}
					else if (input.ToString().StartsWith("./"))
					{
						input.Remove(0, 2);
					}

				}
				else if (input.ToString().StartsWith("/./") || (input.ToString().StartsWith("/.")
					&& !input.ToString().StartsWith("/../") && !input.ToString().StartsWith("/..")))
				{
					if (input.ToString().StartsWith("/./"))
					{
						input.Remove(0, 3);
					}

					else if (input.ToString().StartsWith("/."))
					{
						input.Remove(0, 2);
					}

					input.Insert(0, '/');
				}

				else if (input.ToString().StartsWith("/../") || input.ToString().StartsWith("/.."))
				{
					if (input.ToString().StartsWith("/../"))
					{
						input.Remove(0, 4);
						input.Insert(0, '/');
					}

					else if (input.ToString().StartsWith("/.."))
					{
						input.Remove(0, 3);
						input.Insert(0, '/');
					}

					// The scheme and host stay: only a path segment after them is cut.
					int ind = output.ToString().LastIndexOf('/');
					if (ind > output.ToString().IndexOf("//") + 1)
						output.Remove(ind, output.ToString().Length - ind);
				}
				else if (input.ToString().Equals(".") || input.ToString().Equals(".."))
				{
					if (input.ToString().Equals("."))
					{
						input.Remove(0, 1);
					}

					else if (input.ToString().Equals(".."))
					{
						input.Remove(0, 2);
					}
				}
				else
				{
					// Any other start moves one segment, with its leading '/' but not the next
					// one, to output unchanged.
					int index = -1;
					if (input.ToString().StartsWith("/"))
					{

						index = input.ToString().IndexOf('/', 1);

					}
					else
					{
						index = input.ToString().IndexOf('/', 0);

					}
					string seg = "";
					if (index != -1)
					{
						seg = input.ToString().Substring(0, index);
					}
					else
					{
						seg = input.ToString();
					}
					output.Append(seg);

					if (index != -1)
					{
						input.Remove(0, index);
					}
					else
					{
						input.Remove(0, seg.Length);
					}
				}

			}

			return output.ToString();
		}

		/// <summary>
		/// Without '?' returns everything before the first '#'. With '?' returns up to and
		/// including the last '/', so "a/b.php?x=1" gives "a/". With no '/' it returns the text
		/// before '?', and with the only '/' at position 0 it returns the whole string.
		/// </summary>
		static private string getRelPath(string ins)
		{


			if (ins.Equals(""))
				return ins;
			if (ins.IndexOf('?') == -1)
			{
				if (ins.IndexOf('#') == -1)
				{
					return ins;
				}
				else
				{
					int index = ins.IndexOf('#');
					ins = ins.Substring(0, index);
					return ins;
				}
			}
			else
			{
				int index = ins.LastIndexOf('/');
				string temp_rel = "";

				if (index != -1)
				{
					if (index != 0)
					{
						temp_rel = ins.Substring(0, index + 1);
						return temp_rel;
					}
					else
					{
						return ins;
					}

				}
				else
				{
					index = ins.IndexOf('?');
					temp_rel = ins.Substring(0, index);
					return temp_rel;
				}
			}
		}

		/// <summary>
		/// Text after the first '#', or empty when there is none.
		/// </summary>
		static private string getRelFragment(string ins)
		{
			if (ins.Equals(""))
				return ins;
			if (ins.IndexOf('#') == -1)
			{
				return "";
			}
			int index = ins.IndexOf('#');
			return ins.Substring(index + 1, ins.Length - index - 1);



		}

		/// <summary>
		/// Text after the first '?', cut at the next '#', so "p?a=1#top" gives "a=1"; empty without
		/// '?'.
		/// </summary>
		static private string getRelQuery(string ins)
		{
			if (ins.Equals(""))
				return ins;
			if (ins.IndexOf('?') != -1)
			{
				int index = ins.IndexOf('?');
				string res = ins.Substring(index + 1, ins.Length - index - 1);
				if (ins.IndexOf('#') != -1)
				{
					int i = res.IndexOf('#');
					string res2 = "";
					if (i != -1)
					{
						res2 = res.Substring(0, i);
						return res2;
					}
					else
					{
						return res;
					}
				}
				else
				{
					return res;
				}

			}
			else
				return "";



		}
		static private string merge(string basePath, string relPath)
		{



			if (basePath.Equals(""))
			{
				return '/' + relPath;
			}

			if (basePath.IndexOf('/') == -1)
			{
				return relPath;
			}
			int i = basePath.LastIndexOf('/');
			string res = "";
			if (relPath.StartsWith("/"))
			{
				res = basePath.Substring(0, i);
			}
			else
			{
				res = basePath.Substring(0, i + 1);
			}

			return res + relPath;
		}

		internal static string getAuthority(string baseURI)
		{
			if (baseURI == null)
			{
				return "";
			}

			int ind = baseURI.IndexOf("//");
			if (ind == -1)
			{
				return "";
			}
			int i = baseURI.IndexOf('/', ind + 2);
			if (i == -1)
			{
				return baseURI + "/"; //a bare host is its own root
			}
			return baseURI.Substring(0, i + 1);
		}

		/// <summary>
		/// Cuts at the first '?'; a fragment stays when no query comes before it.
		/// </summary>
		private static string getFilePath(string baseURI)
		{
			string res = baseURI;
			int index = res.IndexOf('?');
			if (index == -1)
			{
				return res;
			}
			res = res.Substring(0, index);
			return res;
		}

		private List<string> getAbsoluteLinks(string baseUrl,
				List<string> rawLinks)
		{
			List<string> res = new List<string>();
			for (int i = 0; i < rawLinks.Count; i++)
			{
				if (rawLinks[i].StartsWith("http://") || rawLinks[i].StartsWith("https://"))
				{
					res.Add(rawLinks[i]);
				}
				else if (rawLinks[i].StartsWith("//")) //protocol-relative: the page's scheme
				{
					res.Add(baseUrl.Substring(0, baseUrl.IndexOf(':') + 1) + rawLinks[i]);
				}
				else
				{

					string newLink = getAbsoluteURI(baseUrl, rawLinks[i]);
					res.Add(newLink);
				}
			}
			return res;
		}

		/// <summary>
		/// Collapses all whitespace to single spaces and takes the first occurrence of att,
		/// assuming '=' follows it directly. A double-quoted value runs to the closing quote;
		/// otherwise the value runs to the next space or the end. Results are trimmed and
		/// lower-cased, e.g. content in content="noindex, follow" gives "noindex, follow".
		/// </summary>
		internal static string getAttributeVal(string att, string text)
		{
			text = text.Replace('\r', ' ');
			text = text.Replace('\n', ' ');

			Regex regexVar = new Regex("\\s+");
			text = regexVar.Replace(text, " ");

			char[] splitter = { ' ' };

			string[] splits = text.Split(splitter);
			// Text with no space at all, such as a bare tag name, yields an empty value.
			if (splits.Length <= 1)
			{
				return "";
			}
			int index = text.IndexOf(att);
			if (index != -1)
			{
				int indEq = text.IndexOf('"', index + att.Length + 1);
				if (indEq != -1)
				{
					indEq = text.IndexOf('"', index + att.Length + 2);
					return text.Substring(index + att.Length + 2, indEq - index - att.Length - 2).Trim().ToLower();
				}
				else
				{
					int indEq2 = text.IndexOf('\'', index + att.Length + 1);
					if (indEq2 != -1 && indEq2 == index + att.Length + 1)
					{
						indEq2 = text.IndexOf('\'', index + att.Length + 2);
						return text.Substring(index + att.Length + 2, indEq2 - index - att.Length - 2).Trim().ToLower();
					}
					else
					{
						int indEq3 = text.IndexOf(' ', index + att.Length + 1);
						if (indEq3 != -1)
						{
							return text.Substring(index + att.Length + 1, indEq3 - index - att.Length - 1).Trim().ToLower();
						}
						else
						{
							return text.Substring(index + att.Length + 1, text.Length - index - att.Length - 1).Trim().ToLower();
						}
					}

				}
			}
			else
			{
				return "";
			}

		}

		/// <summary>
		/// For meta tags named robots, returns 1 for noindex with follow, 2 for index with
		/// nofollow, 3 for noindex with nofollow, in either order. Only the first two
		/// comma-separated values are compared, and a single value gives 0. A robots tag without a
		/// listed pair lets later tags be checked; 0 means no restriction.
		/// </summary>
		private int getMetaDisposition(List<string> metas)
		{
			for (int i = 0; i < metas.Count; i++)
			{
				string meta = metas[i].ToLower();
				string name = getAttributeVal("name", meta);

				if (name.Equals("robots"))
				{
					string content = getAttributeVal("content", meta);
					char[] separators = { ',' };
					string[] contents = content.Split(separators);
					if (contents.Length != 1)
					{
						for (int j = 0; j < contents.Length; j++)
						{
							contents[j] = contents[j].Trim();
						}
						if ((contents[0].Equals("follow") && contents[1].Equals("noindex"))
							|| (contents[1].Equals("follow") && contents[0].Equals("noindex")))
						{
							return 1;
						}
						else if ((contents[0].Equals("nofollow") && contents[1].Equals("index"))
							 || (contents[1].Equals("nofollow") && contents[0].Equals("index")))
						{
							return 2;
						}
						else if ((contents[0].Equals("nofollow") && contents[1].Equals("noindex"))
							|| (contents[1].Equals("nofollow") && contents[0].Equals("noindex")))
						{
							return 3;
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// processWebPage calls this while already holding the lock on contactRule, so the monitor
		/// entry here is re-entrant and succeeds at once.
		/// </summary>
		private string getContacts(List<Token> tokens,
			string pageText)
		{
			string res = "";
			Monitor.TryEnter(this.contactRule, 3000);
			res = this.contactRule.getContacts(tokens, pageText);
			Monitor.Exit(this.contactRule);
			return res;

		}

		/// <summary>
		/// For each link starting with mailto, appends "^^~E-Mail^^~" and the text between the
		/// first and second ':', so "mailto:x" adds "^^~E-Mail^^~x".
		/// </summary>
		private string getMailTos(List<semLink> slnks)
		{
			string res = "";
			char[] sep = { ':' };
			for (int i = 0; i < slnks.Count; i++)
			{
				if (slnks[i].link.ToLower().StartsWith("mailto"))
				{
					string[] split = slnks[i].link.Split(sep);
					if (split.Length >= 2)
					{
						res = res + "^^~E-Mail^^~" + split[1];
					}

				}
			}
			return res;
		}

		/// <summary>
		/// With no context mode set, every link passes. Otherwise one mode applies, testing each
		/// link against ContextInner, then ContextLeft, then ContextRight, and the first list with
		/// a match ends the search. Every matching entry in that list adds the link again: in
		/// Contains mode, ContextInner ["cont","contact"] and inner text "Contact us" add the link
		/// twice.
		/// </summary>
		private List<string> getContextFilteredLinks(List<semLink> slnks)
		{
			List<string> contextFilteredLinks = new List<string>();
			bool found = false;
			if (!ContextContainsOn && !ContextEqualOn && !ContextStartOn)
			{
				for (int i = 0; i < slnks.Count; i++)
				{
					contextFilteredLinks.Add(slnks[i].link);
				}
				return contextFilteredLinks;
			}

			if (ContextEqualOn)
			{
				for (int i = 0; i < slnks.Count; i++)
				{
					for (int j = 0; j < ContextInner.Count; j++)
					{
						if (slnks[i].contextIn.Equals(ContextInner[j],
							StringComparison.InvariantCultureIgnoreCase))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					if (found)
					{
						found = false;
						continue;
					}
					for (int j = 0; j < ContextLeft.Count; j++)
					{
						if (slnks[i].contextLeft.Equals(ContextLeft[j],
							StringComparison.InvariantCultureIgnoreCase))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					if (found)
					{
						found = false;
						continue;
					}

					for (int j = 0; j < ContextRight.Count; j++)
					{
						if (slnks[i].contextRight.Equals(ContextRight[j],
							StringComparison.InvariantCultureIgnoreCase))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					found = false;
				}
			}

			else if (ContextStartOn)
			{

				for (int i = 0; i < slnks.Count; i++)
				{
					// Inner text here is lower-cased with the current culture, while left and
					// right context use an invariant case-insensitive comparison.
					string contextLow = slnks[i].contextIn.ToLower();
					for (int j = 0; j < ContextInner.Count; j++)
					{
						string contextInnerLow = ContextInner[j].ToLower();
						if (contextLow.StartsWith(contextInnerLow))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					if (found)
					{
						found = false;
						continue;
					}
					for (int j = 0; j < ContextLeft.Count; j++)
					{
						if (slnks[i].contextLeft.StartsWith(ContextLeft[j],
							StringComparison.InvariantCultureIgnoreCase))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					if (found)
					{
						found = false;
						continue;
					}

					for (int j = 0; j < ContextRight.Count; j++)
					{
						if (slnks[i].contextRight.StartsWith(ContextRight[j],
							StringComparison.InvariantCultureIgnoreCase))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					found = false;

				}

			}

			else if (ContextContainsOn)
			{


				for (int i = 0; i < slnks.Count; i++)
				{
					for (int j = 0; j < ContextInner.Count; j++)
					{
						if (slnks[i].contextIn.ToLower().Contains(
							ContextInner[j].ToLower()))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					if (found)
					{
						found = false;
						continue;
					}
					for (int j = 0; j < ContextLeft.Count; j++)
					{
						if (slnks[i].contextLeft.ToLower().Contains(
							ContextLeft[j].ToLower()))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					if (found)
					{
						found = false;
						continue;
					}

					for (int j = 0; j < ContextRight.Count; j++)
					{
						if (slnks[i].contextRight.ToLower().Contains(
							ContextRight[j].ToLower()))
						{
							contextFilteredLinks.Add(slnks[i].link);
							found = true;
						}
					}
					found = false;

				}


			}

			return contextFilteredLinks;
		}




		internal void processWebPage()
		{
			System.Net.WebResponse wResponse = null;
			System.Net.WebRequest mySite = null;
			try
			{

				mySite = WebRequest.Create(this.url);
				// Ten-second limit for getting the response.
				mySite.Timeout = 10000;






				if (this.useProxy)
				{
					WebProxy wp = new WebProxy(this.proxyAdd, this.portProxy);
					wp.Credentials = new NetworkCredential(this.userNameProxy, this.userPwdProxy);
					mySite.Proxy = wp;
				}

				if (this.useBasicAuth)
				{
					mySite.Credentials = new NetworkCredential(this.userName, this.userPwd);

				}
				((HttpWebRequest)mySite).UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; )";

				// With useDate set, a 304 Not Modified answer makes GetResponse throw a
				// WebException, so the call ends in the catch with doneOK false.
				if (this.useDate)
				{
					((HttpWebRequest)mySite).IfModifiedSince = this.lastPageMod;

				}

				// Any network failure or error status throws here and skips all processing below.
				wResponse = mySite.GetResponse();
				Stream receiveStream = wResponse.GetResponseStream();
				StreamReader rdr = new StreamReader(receiveStream);
				string tText = rdr.ReadToEnd();

				List<string> lnks = null;
				List<string> actualLinks = null;

				// URLs ending in .txt are treated as robots files: no extraction or link
				// gathering, only parsing inside the logger lock.
				if (!this.url.EndsWith(".txt"))
				{ //not robots.txt page
					HtmText htm = new HtmText(tText);
					string pureText = htm.convertToTextBB();

					List<Token> tokens = htm.getTokenList();

					List<string> metas = htm.getMeta();
					for (int i = 0; i < metas.Count; i++)
					{
						this.sMeta = this.sMeta + metas[i] + "\r\n";
					}
					int metaDisp = this.getMetaDisposition(metas);
					this.pageTitle = htm.getTitle();


					// Codes 1 and 3 (noindex) leave trans as it was; code 2 and the rest extract.
					switch (metaDisp)
					{
						case 1: //noindex,follow
							break;
						case 3: //noindex,nofollow
							break;
						default:
							if (this.mode != opMode.native)
							{
								this.trans = SpExtractor.Extract(tokens, pureText,
									this.extractionSelectNum, "spLOg.txt");
							}
							else
							{
								if (this.pageTextFilterOK(pureText))
								{ //page text filter: does the text hold the key words?

									// Prefixes are added innermost first. With all three options
									// the result reads PageText, text, Meta, meta tags, Url, url,
									// contacts, separated by "^^~"; a page without meta tags gets
									// no Meta pair, since an empty value would shift the pairs.
									lock (this.contactRule)
									{
										if (this._chkUrl)
											this.trans = "Url^^~" + this.url + "^^~" +
												this.getContacts(tokens, pureText);
										else
											this.trans = this.getContacts(tokens, pureText);
										if (this._chkMeta && this.sMeta != "")
											this.trans = "Meta^^~" + this.sMeta + "^^~" + this.trans;

										if (this._chkPageText)
											this.trans = "PageText^^~" + pureText + "^^~" + this.trans;
									}
								}
							}
							break;
					}

					// Links are gathered unless the page says nofollow (codes 2 and 3).
					if (metaDisp != 2 && metaDisp != 3)
					{//FOLLOW and INDEX_CONTINUE//noindex,nofollow,(nofollow,index)
						this.slnks = htm.getSemLinks();
						lnks = this.getContextFilteredLinks(this.slnks);

						actualLinks = this.getAbsoluteLinks(url, lnks);
						string emails = this.getMailTos(this.slnks);
						// Mail addresses follow the extraction result; when trans is still null
						// the concatenation yields just the addresses.
						this.trans = this.trans + emails;
						for (int i = 0; i < actualLinks.Count; i++)
						{
							// With noOffsiteLinks set, only links on the page's own host are added.
							if (noOffsiteLinks != true || getAuthority(actualLinks[i]).Equals(getAuthority(url)))
							{
								this.alinks.Add(actualLinks[i]);
							}
						}
					}//if check follow index continue
				}//noturl if

				// The logger is shared between instances, so writes are serialised by locking it.
				lock (this.logger)
				{
					WebHeaderCollection WHC = wResponse.Headers;
					// Null when the server sends no Content-Length header.
					content_length = WHC["Content-Length"];

					logger.WriteLine("??????????????words= " + trans);
					logger.WriteLine("Content-Length=" + this.content_length
						+ " done  " + url);
					logger.WriteLine("??????????????");

					if (this.url.EndsWith(".txt"))
					{
						parseRobotsFile(tText);
						logger.WriteLine("Robots.txt ??????????????" + tText);

					}

					if (lnks != null)
					{
						logger.WriteLine("======List of links========URL=" + url);
						for (int i = 0; i < lnks.Count; i++)
						{
							// Index i matches in both lists because getAbsoluteLinks returns one
							// entry per raw link.
							logger.WriteLine("lnks =  " + lnks[i] + "    alnks =  " + actualLinks[i]);
						}
					}
				}

				// done marks completion on both paths; doneOK is set only here.
				this.done = true;
				this.doneOK = true;
				wResponse.Close();
				rdr.Close();
			}

			catch (Exception e)
			{
				// The message is kept in errorMsg and written to the console together with the
				// stack trace.
				this.errorMsg = e.Message;
				Console.WriteLine("Process Web Page " + e.Message);
				Console.WriteLine(e.StackTrace);
				// A worker stopped by Thread.Abort ends here too; aborting its request frees the
				// host's connection it holds or waits for, so later requests to that host get one.
				if (mySite != null) mySite.Abort();
				this.done = true;
			}
			finally
			{
				// The response goes back to the connection pool on every path.
				if (wResponse != null) wResponse.Close();
			}

		}

	}
}
