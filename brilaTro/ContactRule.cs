/*
 * Pulls contact details out of lines of résumé or web-page text: a person's name, e-mail
 * addresses, phone and fax numbers, web links and postal addresses. It uses word sets loaded from
 * a sectioned dictionary file, regex shapes and rule files for the matching. Each detector keeps
 * what it finds in private fields, and the upDate methods append those fields to retBuffer as
 * "Key^^~value^^~" segments. getContacts is the main entry. It splits page text into lines, runs
 * the phone, e-mail and address passes that the ProjectData flags enable, then returns and empties
 * the buffer. setProject and the dictionary and rule loaders must run before any pass that reads
 * projectData, the word sets or the patterns.
 */
namespace brilaTro
{
	using System;
	using System.Text;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Collections.Generic;

	/// <summary>
	/// One instance is reused across documents. init clears the per-document state and initStart
	/// clears only the address parts, so callers reset between documents. Every detector writes
	/// into shared fields, so the order of calls decides what ends up in the output.
	/// </summary>
	internal class ContactRule
	{
		/// <summary>
		/// Word sets filled by loadAddresDictionaries, with every entry lower-cased and trimmed.
		/// containsDictionaryWord looks up single words in all of them. Only cities, states and
		/// countries are also tried as two-word runs, and only cities as three-word runs.
		/// </summary>
		internal ObvitecHashSet cities;
		internal ObvitecHashSet unitAbs;
		internal ObvitecHashSet streetAbs;
		internal ObvitecHashSet countries;
		internal ObvitecHashSet states;
		internal ObvitecHashSet directions;
		/// <summary>
		/// First-name and surname sets come from dictionary sections 7 and 8 and are stored
		/// lower-cased. Most lookups lower-case the word before testing it.
		/// </summary>
		internal ObvitecHashSet FirstNames;
		internal ObvitecHashSet Surnames;
		/// <summary>
		/// Heading words such as "resume" or "profile". hasAddress skips lines equal to one of
		/// them, and getName uses them to tell a title line from a name line.
		/// </summary>
		internal ObvitecHashSet Starters;

		/// <summary>
		/// Parts of the address being built. containsDictionaryWord writes Municipality, Region or
		/// Country as a side effect of a successful lookup, and the parse methods write PostalCode.
		/// initStart clears all of them before the next address.
		/// </summary>
		internal string Country = "";
		private string CountryCode = "";
		private string PostalCode = "";
		internal string Region = "";
		internal string Municipality = "";
		private string AddressLine = "";

		/// <summary>
		/// Per-document findings read by the upDate methods. hasEmail stores a found address in
		/// candEmail, and upDateEmailData clears it again after appending.
		/// </summary>
		private string Tel_land = "";
		private string Tel_mob = "";
		private string Tel_Fax = "";
		private string candURL = "";
		private string candEmail = "";
		private string candName = "";
		/// <summary>
		/// Domain-like token taken from a first line that contains ".com". If a later line starts
		/// with a first name that occurs inside this token, getName copies it into candURL.
		/// </summary>
		private string trialURL = "";
		/// <summary>
		/// Kept in step with pats. loadPhoneRules compiles rgxc[j] from pats[j], and
		/// PhoneParserRuleBased loops over pats.Count while reading rgxc.
		/// </summary>
		private Regex[] rgxc;

		private List<string> pats;
		/// <summary>
		/// Postal-address patterns built by loadPOAddressRules. parsePOAddress tries them in file
		/// order.
		/// </summary>
		private List<IntPostalAddPattern> paRules;

		/// <summary>
		/// Holds the line before the one hasAddress is currently handling.
		/// </summary>
		private string contextLine = "";
		private string exName = "";
		private string firstLine = "";

		private EmailHandler _EmailHandler;
		private ProjectData projectData;

		private List<stringIntPair> contactableEntities;

		/// <summary>
		/// Counts how many e-mail addresses upDateEmailData has appended. init does not reset it,
		/// so it grows across documents.
		/// </summary>
		internal int emailIDsGot;
		/// <summary>
		/// getName increments these counters on its different match routes.
		/// </summary>
		private int count1, count2, count3;

		private int count_name, count_doc, count_address;

		/// <summary>
		/// Collects the tagged output segments. getContacts returns its contents and then empties
		/// it, and init also empties it.
		/// </summary>
		private StringBuilder retBuffer;

		/// <summary>
		/// Log writer opened once in the constructor. getContacts writes each result string to it,
		/// and AutoFlush sends every write to disk at once.
		/// </summary>
		internal StreamWriter fo;

		/// <summary>
		/// Creates empty word sets and fills the Starter heading words. It also loads the "Starter"
		/// dictionary that later wordInDictionary calls read, and opens the log file. The
		/// dictionaries and rule files are loaded separately by the load methods.
		/// </summary>
		internal ContactRule()
		{
			this.emailIDsGot = 0;
			this.count1 = this.count2 = this.count3 = 0;
			cities = new ObvitecHashSet();
			unitAbs = new ObvitecHashSet();
			streetAbs = new ObvitecHashSet();
			states = new ObvitecHashSet();
			countries = new ObvitecHashSet();
			directions = new ObvitecHashSet();
			retBuffer = new StringBuilder();
			FirstNames = new ObvitecHashSet();
			Surnames = new ObvitecHashSet();
			Starters = new ObvitecHashSet();

			Starters.Add("bio-data");
			Starters.Add("profile");
			Starters.Add("resume");
			Starters.Add("resumae");
			Starters.Add("r e s u m a e");
			Starters.Add("r e s u m e");
			Starters.Add("curriculum-vitae");
			Starters.Add("c.v");
			Starters.Add("curriculum vitae");
			Starters.Add("curricullum vitae");
			Starters.Add("curriculum -vitae");
			Starters.Add("curriculam vitae");
			Starters.Add("Resume of");

			// getName and isAsRule15 query this same dictionary name through
			// RuleFeatures.wordInDictionary.
			RuleFeatures.loadDictionary("Starter");
			this._EmailHandler = new EmailHandler();
			string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			dirPath = dirPath + "\\ixviDor\\SmartMove\\";
			// StreamWriter with a path overwrites an existing file. It throws if the folder under
			// the application-data directory does not exist, and because the constructor has no
			// catch, the object is then not created.
			this.fo = new StreamWriter(dirPath+"contact.txt");
			this.fo.AutoFlush = true;
			this.contactableEntities = new List<stringIntPair>();
			this.paRules = new List<IntPostalAddPattern>();
		}

		/// <summary>
		/// Reads the postal-address rule file from the working directory, one rule per non-blank
		/// trimmed line. It then builds an IntPostalAddPattern for each rule and passes this object
		/// so the patterns can use the word sets. All lines are read before any pattern is built,
		/// so a read error adds no rules. An error while building keeps the patterns already added.
		/// Errors are only printed.
		/// </summary>
		internal void loadPOAddressRules()
		{
			try
			{
				List<string> rules = new List<string>();
				StreamReader sr = new StreamReader("paRules.rua");
				string input = "";
				while ((input = sr.ReadLine()) != null)
				{
					input = input.Trim();
					if (!input.Equals(""))
					{
						rules.Add(input);
					}
				}

				sr.Close();
				for (int i = 0; i < rules.Count; i++)
				{
					string paRule = rules[i];
					IntPostalAddPattern pattern = new IntPostalAddPattern(paRule, this);
					this.paRules.Add(pattern);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// Full reset between documents. It clears the tentative and confirmed name, the contact
		/// fields, the address parts, the output buffer and the e-mail handler's stored address.
		/// </summary>
		internal void init()
		{
			exName = "";
			firstLine = "";
			AddressLine = "";
			Country = "";
			CountryCode = "";
			PostalCode = "";
			Region = "";
			Municipality = "";
			candURL = "";
			candEmail = "";
			Tel_mob = "";
			Tel_land = "";
			candName = "";
			// Remove from 0 for the whole length empties the builder.
			retBuffer.Remove(0, retBuffer.ToString().Length);
			this._EmailHandler.candEmail = "";
		}

		/// <summary>
		/// Clears only the address parts. Name, contact fields and the buffer survive, so
		/// hasAddress and getPostalAddress can start a new address inside the same document.
		/// </summary>
		internal void initStart()
		{
			firstLine = "";
			AddressLine = "";
			Country = "";
			CountryCode = "";
			PostalCode = "";
			Region = "";
			Municipality = "";
		}

		internal void setProject(ProjectData pd)
		{
			projectData = pd;
		}


		/// <summary>
		/// Splits the line on single spaces and tests each word against the set named by dictName.
		/// A dictName with no branch here matches nothing and returns false. For cities, states and
		/// countries the matched text is also stored in Municipality, Region or Country. Example:
		/// "new delhi 110001" with "new delhi" in cities and no single word there. The single-word
		/// pass fails, and the pair pass sets Municipality to "new delhi".
		/// </summary>
		internal bool containsDictionaryWord(string line, string dictName)
		{
			// Repeated spaces give empty words, so callers usually collapse whitespace before
			// calling.
			char[] delimiter = new char[] { ' ' };
			String[] words = line.Split(delimiter);

			bool found = false;
			for (int i = 0; i < words.Length; i++)
			{
				if (dictName.Equals("unitAbs"))
				{
					if (this.unitAbs.contains(words[i]))
					{
						found = true;break;
					}
				}
				else if (dictName.Equals("streetAbs"))
				{
					if (this.streetAbs.contains(words[i]))
					{
						found = true;break;
					}
				}
				else if (dictName.Equals("directions"))
				{
					if (this.directions.contains(words[i]))
					{
						found = true;
						break;
					}
				}
				else if (dictName.Equals("cities"))
				{
					if (this.cities.contains(words[i]))
					{
						Municipality = words[i];
						found = true;
						break;
					}
				}
				else if (dictName.Equals("countries"))
				{
					if (this.countries.contains(words[i]))
					{
						found = true;
						this.Country = words[i];
						break;
					}
				}
				else if (dictName.Equals("states"))
				{
					if (this.states.contains(words[i]))
					{
						found = true;
						Region = words[i];
						break;
					}
				}
			}

			// Multi-word runs are tried only when no single word matched.
			if (found == false)
			{
				String twoWords = "";
				for (int i = 1; i < words.Length; i++)
				{
					twoWords = words[i - 1] + " " + words[i];
					if (dictName.Equals("cities"))
					{
						if (this.cities.contains(twoWords))
						{
							Municipality = twoWords;
							found = true;
							break;
						}
					}
					else if (dictName.Equals("states"))
					{
						if (this.states.contains(twoWords))
						{
							Region = twoWords;
							found = true;
							break;
						}
					}
					else if (dictName.Equals("countries"))
					{
						if (this.countries.contains(twoWords))
						{
							Country = twoWords;
							found = true;
							break;
						}
					}
				}

				//try for 3 words
				for (int i = 2; i < words.Length; i++)
				{
					twoWords = words[i - 2] + " " + words[i - 1] + " " + words[i];
					if (dictName.Equals("cities"))
					{
						if (this.cities.contains(twoWords))
						{
							found = true;
							Municipality = twoWords;
							break;
						}
					}
				}
			}
			return found;
		}


		/// <summary>
		/// Decides whether a line holds the candidate's name. On the first line (lineNum 0) it
		/// mostly records firstLine and a tentative exName. On later lines it confirms exName or
		/// finds a first-name/surname pair. It returns true as soon as candName is set on this
		/// call. At the end it also returns true if candName was already set by an earlier call.
		/// </summary>
		internal bool getName(string line, StreamWriter fo, string fileName, int lineNum)
		{
			//remove ' , - from names
			string nn = RuleFeatures.seperateAppostropheHyphenComma(line);
			//only name words
			if (lineNum == 0)
			{
				// Kept so later lines can be intersected with the first line.
				firstLine = nn;

				if (RuleFeatures.noAppostrophe(nn))
				{
					// Short-line branch, as judged by RuleFeatures.numWordsLtN. Long or punctuated
					// first lines go to the else branch below.
					if (RuleFeatures.numWordsLtN(nn, 3))
					{
						if (RuleFeatures.AllCapStart(nn))
						{
							string cleanLine = nn.Substring(0, nn.Length);
							char[] delimiter = new char[] { ' ' };
							String[] words = cleanLine.Split(delimiter);
							//two word combinations
							if (words.Length == 2)
							{
								// Two words are accepted when both are in the name sets. They are
								// also accepted when either word, lower-cased, occurs in the file
								// name and the first word is a first name or the second a surname.
								// The file name itself is not lower-cased, so the file-name test
								// is case-sensitive.
								if (((FirstNames.contains(words[0]) || Surnames.contains(words[0])) && (FirstNames.contains(words[1]) || Surnames.contains(words[1])))
									|| ((fileName.IndexOf((words[0].ToLower())) != -1
									|| fileName.IndexOf((words[1].ToLower())) != -1) && (FirstNames.contains(words[0].ToLower()) || Surnames.contains(words[1].ToLower()))))
								{
									candName = cleanLine;
									this.count1++;
									return true;
								}
								else if (!Starters.contains(words[0]) && !Starters.contains(words[1]))
								{
									exName = nn;
								}
							}
							//3 words combination
							if (words.Length == 3 && ((FirstNames.contains(words[0].ToLower()) && Surnames.contains(words[2].ToLower()))
								|| ((fileName.IndexOf((words[0].ToLower())) != -1 || fileName.IndexOf((words[2].ToLower())) != -1)
								&& (FirstNames.contains(words[0].ToLower()) || Surnames.contains(words[2].ToLower())))))
							{

								candName = cleanLine;
								this.count1++;
								return true;
							}
							//get the logical portion from it
							string chunk = "";
							for (int i = 0; i < words.Length; i++)
							{
								string b = RuleFeatures.wordInDictionary(words[i], "Starter");
								if (b.Equals(""))
								{
									chunk = chunk + words[i] + " ";
								}
							}
							if (!chunk.Equals(""))
							{
								// A chunk with ".com" is treated as a site name. The first regex
								// match in the raw line is kept as trialURL and exName. If nothing
								// matches, matches[0] throws.
								if (chunk.ToLower().IndexOf(".com") == -1)
								{
									exName = chunk;
								}
								else
								{
									String src = @"((\w+)((\.com)|(\.co\.in)|(\.org)|(\.edu)|(\.net))+)";
									Regex rgx = new Regex(src, RegexOptions.IgnoreCase);
									MatchCollection matches = rgx.Matches(line);
									this.trialURL = matches[0].Groups[0].Value;
									exName = this.trialURL;
								}
								this.count1++;
							}
						}
					}
					else
					{
						//can have a comma in name, so loop it back
						String reg = @"[-_,/|]";
						Regex rgxRep = new Regex(reg);
						String[] possName = Regex.Split(nn, reg);
						if (possName.Length >= 2)
						{
							String possName0 = possName[1];
							possName0 = possName0.Trim();
							String lowered = possName0.ToLower();
							char[] delimiter = new char[] { ' ' };
							String[] titleWords = lowered.Split(delimiter);
							foreach (String word in titleWords)
							{
								if (!RuleFeatures.wordInDictionary(word, "Starter").Equals(""))
								{
									exName = possName[0];
									exName = exName.Trim();
									return false;
								}
							}
							if (RuleFeatures.AllCapStart(possName0))
							{
								exName = possName0;
								return false;
							}
							else
							{
								String fw = "";
								//find first tek words
								for (int j = 0; j < possName.Length; j++)
								{
									String[] wds = possName[j].Split(delimiter);
									for (int k = 0; k < wds.Length; k++)
									{
										if (FirstNames.contains(wds[k].ToLower()))
										{
											fw = wds[k];
										}
										else if (Surnames.contains(wds[k].ToLower()))
										{
											if (!fw.Equals(""))
											{
												exName = fw + " " + wds[k];
												return false;
											}
										}
									}
								}
							}
						}
						else
						{
							string tempLine = nn.ToLower();
							char[] delimiter = new char[] { ' ' };
							int index = tempLine.IndexOf("resume of");
							if (index != -1)
							{
								exName = nn.Substring(index + 9, nn.Length - index - 9);
								candName = exName.Trim();
								this.count1++;
								return true;
							}
							index = tempLine.IndexOf("resume for");
							if (index != -1)
							{
								exName = nn.Substring(index + 10, nn.Length - index - 10);
								candName = exName.Trim();
								this.count1++;
								return true;
							}

							// Splits the raw line, not the cleaned one. The last first name seen
							// before a surname forms the pair.
							String[] words = line.Split(delimiter);

							String fullName = "";
							bool found = false;
							for (int i = 0; i < words.Length; i++)
							{
								if (FirstNames.contains(words[i].ToLower()))
								{
									fullName = words[i];
									found = true;
								}
								else if (Surnames.contains(words[i].ToLower()))
								{
									if (!fullName.Equals(""))
									{
										exName = fullName + " " + words[i];
										return false;
									}
								}
							}
							// A first name was seen with no surname pair, so the text before
							// "resume" becomes exName, with one trailing dot removed.
							int startSpan = line.ToLower().IndexOf("resume");
							if (found && startSpan != -1)
							{
								exName = line.Substring(0, startSpan).Trim();
								if (exName.EndsWith("."))
								{
									exName = exName.Substring(0, exName.Length - 1);
								}
								return false;
							}
						}
					}
				}
				else
				{
					string tempLine = nn.ToLower();
					int index = tempLine.IndexOf("resume of");
					if (index != -1)
					{
						exName = nn.Substring(index + 9, nn.Length - index - 9);
						index = exName.IndexOf("'s");
						if (index != -1)
						{
							exName = exName.Substring(0, index);
							exName = exName.Trim();
						}
						return false;
					}
					char[] delimiter = new char[1];
					delimiter[0] = ' ';
					string[] tryTwo = nn.Split(delimiter);
					for (int i = 0; i < tryTwo.Length; i++)
					{
						tryTwo[i] = tryTwo[i].Trim();
						// Only whole tokens equal to 's (straight or curly apostrophe) or a lone
						// comma count. This depends on how seperateAppostropheHyphenComma spaced
						// the line.
						if (tryTwo[i].Equals("'s") || tryTwo[i].Equals("’s"))
						{
							if (i + 1 < tryTwo.Length && !RuleFeatures.wordInDictionary(tryTwo[i + 1], "Starter").Equals(""))
							{
								// IndexOf finds the first occurrence of the token in nn, which may
								// lie before token i.
								int tokenIndex = (nn.IndexOf(tryTwo[i]));
								exName = nn.Substring(0, tokenIndex);
								this.count2++;
								candName = exName;
							}
						}
						else if (tryTwo[i].Equals(","))
						{
							//check for commas, exclude commas
							if (i + 1 < tryTwo.Length && !RuleFeatures.wordInDictionary(tryTwo[i + 1], "Starter").Equals(""))
							{
								int tokenIndex = (nn.IndexOf(tryTwo[i]));
								exName = nn.Substring(0, tokenIndex);
								this.count2++;
							}
						}
					}

					int homePageIndex = (tempLine.IndexOf("'s home page"));
					if (homePageIndex != -1)
					{
						exName = nn.Substring(0, homePageIndex).Trim();
					}
				}
			}
			else
				if (lineNum > 0)
				{
					//found in first and second lines
					if (RuleFeatures.numWordsLtN(nn, 3))
					{
						if (RuleFeatures.AllCapStart(nn))
						{
							string tmpl = nn.ToLower();
							if (this.containsDictionaryWord(tmpl, "FirstNames") || this.containsDictionaryWord(tmpl, "Surnames"))
							{
								// When the short capitalised line shares text with the first line,
								// the whole line becomes exName.
								string newStr = RuleFeatures.maximumIntersection(nn, firstLine);
								if (!(newStr.Equals("")))
								{
									if (exName.Equals(""))
									{
										char[] delimiter = new char[] { ' ' };
										String[] words = newStr.Split(delimiter);
										String chunk = "";
										//get the logical portion from it
										for (int i = 0; i < words.Length; i++)
										{
											string b = RuleFeatures.wordInDictionary(words[i], "Starter");
											if (b.Equals(""))
											{
												chunk = chunk + words[i] + " ";
											}
										}
									}
									exName = nn.Substring(0, nn.Length);
								}
							}
						}
					}

					// A line identical to a non-site exName confirms it directly.
					if (exName.ToLower().IndexOf(".com") == -1 && !exName.Equals("") && line.Equals(exName))
					{
						this.count2++;
						candName = exName;
						return true;
					}
					else
						if (exName.ToLower().IndexOf(".com") == -1 && !exName.Equals(""))
						{
							char[] delimiter = new char[] { ' ' };
							String[] arr = line.Split(delimiter);
							String[] varr = exName.Split(delimiter);
							ObvitecHashSet clean = new ObvitecHashSet();
							for (int i = 0; i < varr.Length; i++)
								clean.Add(varr[i].Trim());

							bool match = true;
							for (int i = 0; i < arr.Length; i++)
							{
								if (!clean.contains(arr[i]))
								{

									String reg = @"(\w{1}\.)";
									Regex tmprgx = new Regex(reg);
									MatchCollection matchs = tmprgx.Matches(arr[i]);
									if (matchs.Count != 0)
									{
										match = false;
										break;
									}
								}
							}
							if (match)
							{
								this.count2++;
								candName = line;
								return true;
							}
						}

					char[] space = new char[1];
					space[0]=' ';
					char[] punc  = new char[7];
					punc[0]='[';punc[1]='-';punc[2]='_';punc[3]=',';punc[4]='/';punc[5]='|';punc[6]=']';
					// Splits on the bracket, hyphen, underscore, comma, slash and bar characters.
					// The first-name/surname pair found must equal exName exactly.
					String[] possName = line.Split(punc);

					String fs = "";

					String foundName = "";

					for (int i = 0; i < possName.Length; i++)
					{
						possName[i] = possName[i].Trim();
						String[] wds = possName[i].Split(space);
						for (int j = 0; j < wds.Length; j++)
						{
							if (FirstNames.contains(wds[j].ToLower()))
							{
								fs = wds[j];
							}
							else if (Surnames.contains(wds[j].ToLower()))
							{
								if (!fs.Equals(""))
								{
									foundName = fs + " " + wds[j];
									if (foundName.Equals(exName))
									{
										candName = foundName;
										count1++;
										return true;
									}
								}
							}
						}
					}

					// The line is accepted when its first and last words equal the first and last
					// words of exName, which allows middle names or initials in between.
					if (exName.ToLower().IndexOf(".com") == -1 && !exName.Equals(""))
					{
						String[] words = exName.Split(space);
						String[] inWords = line.Split(space);
						if (inWords[0].Equals(words[0]) && inWords[inWords.Length - 1].Equals(words[words.Length - 1]))
						{
							candName = line; count1++;
							return true;
						}
					}

					//check and split it up
					int index = line.ToLower().IndexOf("'s website");
					if (index != -1)
					{
						candName = line.Substring(0, index);
					}

					//4 lin check
					String[] sarr = line.Split(space);
					fs="";
					for (int i = 0; i < sarr.Length; i++)
					{
						if (i == 0 && this.FirstNames.contains(sarr[i].ToLower()))
						{
							if (!this.trialURL.Equals("") && this.trialURL.IndexOf(sarr[i]) != -1)
							{
								this.candURL = this.trialURL;
							}
							fs = sarr[i];
						}
						else if (!fs.Equals("") && i == sarr.Length - 1 && Surnames.contains(sarr[i].ToLower()))
						{
							candName = line;
						}
					}

					fs = "";
					for (int i = 0; i < sarr.Length; i++)
					{
						if (sarr[i].IndexOf(exName) != -1)
						{
							fs = exName;
						}
						else if (!fs.Equals("") && i == sarr.Length - 1 && Surnames.contains(sarr[i].ToLower()))
						{
							candName = line;
							return true;
						}
					}

					//this is for name given to email
					if (exName.ToLower().IndexOf(".com") == -1 && !exName.Equals("") && line.IndexOf(exName)!=-1)
					{
						candName = exName; count1++;
						return true;
					}
				}
			// Reflects candName from any earlier call as well, not only this line.
			if (candName.Equals(""))
				return false;
			else
				return true;
		}


		/// <summary>
		/// Decides whether a line looks like a unit or house number. Lines that mention tel, phone,
		/// ph. or fax, or that contain any phone or fax must word from projectData, are rejected
		/// first. The line then has to match digits-hyphen-digits, capitals-separator-digits, or
		/// digits-separator-capitals. projectData must be set before this runs.
		/// </summary>
		private bool unitNumber(string line, StreamWriter fo)
		{
			bool retVal = false;
			if (line.ToLower().IndexOf("tel") != -1)
				return false;
			if (line.ToLower().IndexOf("phone") != -1 ||
				line.ToLower().IndexOf("ph.") != -1)
				return false;

			if (line.ToLower().IndexOf("fax") != -1)
				return false;

			for (int i = 0; i < this.projectData.phoneMustWords.Count; i++)
			{
				String aux = this.projectData.phoneMustWords[i].ToLower();
				if (line.ToLower().IndexOf(aux) != -1)
					return false;
			}

			for (int i = 0; i < this.projectData.faxMustWords.Count; i++)
			{
				String aux = this.projectData.faxMustWords[i].ToLower();
				if (line.ToLower().IndexOf(aux) != -1)
					return false;
			}

			String src = @"((\d+)([-/, ]+))";
			Regex rgx = new Regex(src);


			if (!retVal)
			{
				src = @"((\d+)-(\d+))";
				rgx = new Regex(src);
				retVal = rgx.Match(line).Success;
			}

			if (!retVal)
			{
				src = @"(([A-Z]+)([-/, ])(\d+))";
				rgx = new Regex(src);
				retVal = rgx.Match(line).Success;
			}

			if (!retVal)
			{
				src = @"(([A-Z]+)([-/, ])(\d+))";
				rgx = new Regex(src);
				retVal = rgx.Match(line).Success;
			}

			if (!retVal)
			{
				src = @"((\d+)([- ])([A-Z]+))";
				rgx = new Regex(src);
				retVal = rgx.Match(line).Success;
			}

			if (!retVal)
			{
				src = @"(\d+)";
				rgx = new Regex(src);
			}

			if (retVal)
			{
				src = @"[0-9]";
				rgx = new Regex(src);
				int length = rgx.Matches(line)[0].Groups.Count;
				if (length > 4)
				{
					return false;
				}
			}
			return retVal;
		}


		/// <summary>
		/// Stores the first ZIP+4 such as 53711-7701 in PostalCode. Failing that, it stores the
		/// first five consecutive digits, which may be the start of a longer number: "500052"
		/// yields "50005".
		/// </summary>
		private bool parseUSCode(string line, StreamWriter fo)
		{
			//EG: 53711-7701
			String src = @"((\d{5})-(\d{4}))";
			Regex rgx = new Regex(src);
			bool retVal = rgx.Match(line).Success;

			if (retVal)
			{
				Match matches = rgx.Matches(line)[0];
				this.PostalCode = matches.Groups[0].Value;
			}
			else
			{
				src = @"((\d{5}))";
				rgx = new Regex(src);
				if (rgx.Match(line).Success)
				{
					Match matches = rgx.Matches(line)[0];
					retVal = true;
					this.PostalCode = matches.Groups[0].Value;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Two three-character groups of 1-9 or capitals, separated by one space. The first such
		/// run in the line becomes PostalCode.
		/// </summary>
		private bool parseZIPCanadaCode(string line, StreamWriter fo)
		{
			bool retVal = false;
			String src = @"([1-9A-Z]{3}) ([1-9A-Z]{3})";
			Regex rgx = new Regex(src);
			if (rgx.Match(line).Success)
			{
				Match matches = rgx.Matches(line)[0];
				retVal = true;
				this.PostalCode = matches.Groups[0].Value;
			}
			return retVal;
		}

		/// <summary>
		/// Two to four capitals or digits, a space, then three more. The first such run becomes
		/// PostalCode.
		/// </summary>
		private bool parseUKZIPCode(string line, StreamWriter fo)
		{
			bool retVal = false;
			String src = @"([1-9A-Z]{2,4}) ([1-9A-Z]{3})";
			Regex rgx = new Regex(src);
			if (rgx.Match(line).Success)
			{
				Match matches = rgx.Matches(line)[0];
				retVal = true;
				this.PostalCode = matches.Groups[0].Value;
			}
			return retVal;
		}

		/// <summary>
		/// Spaced PIN form "ddd ddd" first, then any six consecutive digits. The first match
		/// becomes PostalCode.
		/// </summary>
		private bool parseIndiaZIPCode(string line, StreamWriter fo)
		{
			bool retVal = false;
			//EG: 500052
			String src = @"((\d{3}) (\d{3}))";
			Regex rgx = new Regex(src);
			if (rgx.Match(line).Success)
			{
				Match matches = rgx.Matches(line)[0];
				retVal = true;
				this.PostalCode = matches.Groups[0].Value;
			}
			else
			{
				src = @"(\d{6})";
				rgx = new Regex(src);
				if (rgx.Match(line).Success)
				{
					Match matches = rgx.Matches(line)[0];
					retVal = true;
					this.PostalCode = matches.Groups[0].Value;
				}
			}
			return retVal;
		}


		/// <summary>
		/// Appends the line to AddressLine when it looks like an address line and returns true. The
		/// tests in order are: a unit number with no dot, a c/o or s/o phrase (from that phrase
		/// onward), an "address:" label with exactly one colon (text after it), a street, unit or
		/// direction abbreviation, or the text "no ".
		/// </summary>
		private bool hasAddresLine(string line, StreamWriter fo)
		{
			bool retVal = false;
			if (line.IndexOf('.') == -1 && unitNumber(line, fo))
			{
				this.AddressLine += line + ", ";
				return true;
			}
			int startSpans;
			if (line.ToLower().IndexOf("s/o") != -1 || line.ToLower().IndexOf("c/o") != -1)
			{
				startSpans = line.ToLower().IndexOf("c/o");
				if (startSpans != -1)
				{
					this.AddressLine += line.Substring(startSpans, line.Length - startSpans) + ",";
					return true;
				}
				startSpans = line.ToLower().IndexOf("s/o");
				if (startSpans != -1)
				{
					this.AddressLine += line.Substring(startSpans, line.Length - startSpans) + ",";
					return true;
				}
			}

			if (line.ToLower().IndexOf("address") != -1 && line.ToLower().IndexOf(':') != -1)
			{
				char[] delimiter = new char[] { ':' };
				String[] addresss = line.Split(delimiter);
				if(addresss.Length == 2)
				{
					AddressLine += addresss[1].Trim();
					return true;
				}
			}

			// Commas, dots, question marks and hyphens become spaces and whitespace is collapsed,
			// so "st." is looked up as "st".
			String pattern = "([,.?-])";
			Regex r3 = new Regex(pattern);
			String b = r3.Replace(line, " ");
			r3 = new Regex(@"\s+");
			b = r3.Replace(b, " ");
			if (this.containsDictionaryWord(b, "streetAbs"))
			{
				retVal = true;
			}
			if (this.containsDictionaryWord(b, "unitAbs"))
			{
				retVal = true;
			}
			else
				if (this.containsDictionaryWord(b, "directions"))
				{
					retVal = true;
				}
			if (b.IndexOf("no ") != -1)
			{
				r3 = new Regex(@"\d+");
				if (r3.Matches(b) != null)
				{
					retVal = true;
				}
			}

			if (retVal)
			{
				this.AddressLine = this.AddressLine + line + ",";
			}
			return retVal;
		}

		/// <summary>
		/// Landline finder. After a colon in a line with "home", it takes the first run of digits,
		/// spaces, brackets, dots and plus signs. A line with "phone" takes a ddd-ddd-dddd number.
		/// Otherwise it takes a dddd ddd dddd number.
		/// </summary>
		private bool hasLandNumber0(string line, StreamWriter fo)
		{
			String pattern = "([,.?-])";
			Regex r1 = new Regex(pattern);
			r1.Replace(line, " ");
			pattern = "( +)";
			r1 = new Regex(pattern);
			r1.Replace(line, " ");
			Match matchD1 = null;
			MatchCollection matchColl1 = null;
			if (line.IndexOf(':') != -1)
			{
				if (line.ToLower().IndexOf("home") != -1)
				{
					int sp = line.IndexOf(':');
					int len = line.Length - sp;

					string right = line.Substring(sp + 1, len - 1);
					pattern = @"[0-9 \(\)-\.+]+";
					r1 = new Regex(pattern);

					matchD1 = null;

					matchColl1 = r1.Matches(right);
					if (matchColl1 != null && matchColl1.Count != 0)
						matchD1 = matchColl1[0];
					if (matchD1 != null)
						this.Tel_land = matchD1.Value;
				}
			}
			bool foundTel = false;
			if (line.ToLower().IndexOf("phone") != -1)
			{
				String strrr = @"\d{3}-\d{3}-\d{4}";
				r1 = new Regex(strrr);

				matchColl1 = r1.Matches(line);
				if (matchColl1 != null && matchColl1.Count != 0)
					matchD1 = matchColl1[0];
				if (matchD1 != null)
				{
					this.Tel_land = matchD1.Value;
				}
				foundTel = true;
			}
			if (!foundTel)
			{
				pattern = @"\d{4} \d{3} \d{4}";
				r1 = new Regex(pattern);

				matchColl1 = r1.Matches(line);
				if (matchColl1 != null && matchColl1.Count != 0)
					matchD1 = matchColl1[0];
				if (matchD1 != null)
				{
					if (matchD1.Success)
					{
						this.Tel_land = matchD1.Groups[0].Value;
						foundTel = true;
					}
				}
			}

			return foundTel;
		}

		/// <summary>
		/// A "tel:" or "tel :" label makes everything after it the number, and a is the label
		/// length (4 or 5). Example: "tel: 123-456-7890" gives "123-456-7890", which is appended to
		/// the output. Without a label, the home, phone and spaced patterns follow.
		/// </summary>
		private bool hasLandNumber(string line, StreamWriter fo)
		{
			int strtsp = line.ToLower().IndexOf("tel:");
			int a = 4;
			if (strtsp == -1)
			{
				strtsp = line.ToLower().IndexOf("tel :"); a = 5;
			}
			if (strtsp != -1)
			{
				this.Tel_land = line.Substring(strtsp + a, line.Length - strtsp - a).Trim();
				this.upDateTelData();
				return true;
			}
			string pattern = "([,.?-])";
			Regex r1 = new Regex(pattern);
			Match matchD1 = null; MatchCollection matchColl1 = null;
			r1.Replace(line, " ");
			pattern = "( +)";
			r1 = new Regex(pattern);
			r1.Replace(line, " ");
			if (line.IndexOf(':') != -1 && line.ToLower().IndexOf("home") != -1)
			{
				int startSpans = line.IndexOf(':');
				int len = line.Length - startSpans;
				string right = line.Substring(startSpans + 1, len - 1);
				pattern = @"[0-9 \(\)-\.+]+";
				r1 = new Regex(pattern); matchD1 = null;
				matchColl1 = r1.Matches(right);
				if (matchColl1 != null && matchColl1.Count != 0) matchD1 = matchColl1[0];
				if (matchD1 != null) this.Tel_land = matchD1.Value;
			}
			//sometimes suffixed by fax
			bool foundTel = false;
			if (line.ToLower().IndexOf("phone") != -1)
			{
				String src = @"\d{3}-\d{3}-\d{4}";
				r1 = new Regex(src);
				matchColl1 = r1.Matches(line);
				if (matchColl1 != null && matchColl1.Count != 0) matchD1 = matchColl1[0];
				if (matchD1 != null)
				{
					this.Tel_land = matchD1.Value;
					// Only the labelled and "phone" cases are appended to the output here.
					foundTel = true; this.upDateTelData();
				}
			}
			if (!foundTel)
			{
				pattern = @"\d{4} \d{3} \d{4}";
				r1 = new Regex(pattern);
				matchColl1 = r1.Matches(line);
				if (matchColl1 != null && matchColl1.Count != 0) matchD1 = matchColl1[0];
			}
			// Whichever match was kept last sets Tel_land and makes the call return true without
			// appending anything. That match is the home-label run, the "phone" number or the dddd
			// ddd dddd form.
			if (matchD1 != null)
				if (matchD1.Success)
				{
					this.Tel_land = matchD1.Groups[0].Value;
					foundTel = true;
				}
			return foundTel;
		}

		/// <summary>
		/// Whitespace is collapsed first. A "mobile" line with a colon appends the first digit run
		/// to Tel_land, sends it to the output and returns true even if no run was found. Otherwise
		/// the shapes are tried in order and r1 ends on the first one that matched, or on the last
		/// shape tried.
		/// </summary>
		private bool hasMobileNumber(string line, StreamWriter fo)
		{
			String pattern = @"\s+";
			Regex r1 = new Regex(pattern);
			line = r1.Replace(line, " ");
			if (line.IndexOf(':') != -1 && line.ToLower().IndexOf("mobile") != -1)
			{
				int sp = line.IndexOf(':');
				int len = line.Length - sp;
				string right = line.Substring(sp + 1, len - 1);

				String src = @"[0-9 \(\)-\.+]+";
				r1 = new Regex(src);
				Match matchD1 = null; MatchCollection matchColl1 = r1.Matches(right);
				if (matchColl1 != null && matchColl1.Count != 0) matchD1 = matchColl1[0];
				if (matchD1 != null) this.Tel_land += matchD1.Value;
				upDateTelData();
				return true;
			}
			String pat;
			// Shapes in order: ten digits, (ddd) ddd-dddd, (ddd)ddd-dddd, dddd ddd ddd,
			// ddd.ddd.dddd, ddd ddd-dddd, then + with two digits followed by spaced or hyphenated
			// groups.
			pat = @"(\d{10})"; r1 = new Regex(pat);
			bool hasState = false;
			if (r1.Matches(line).Count != 0) hasState = true;
			if (!hasState)
			{
				pat = @"(\(\d{3}\)) (\d{3})[ -](\d{4})"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}
			if (!hasState)
			{
				pat = @"(\(\d{3}\))(\d{3})-(\d{4})"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}
			if (!hasState)
			{
				pat = @"\d{4} \d{3} \d{3}"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}
			if (!hasState)
			{
				pat = @"(\d{3})\.(\d{3})\.(\d{4})"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}
			if (!hasState)
			{
				pat = @"(\d{3})[ -](\d{3})-(\d{4})"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}
			if (!hasState)
			{
				pat = @"(\x2B\d{2})[ -](\d{1})[ -](\d{4})[ -](\d{4})"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}
			if (!hasState)
			{
				pat = @"(\x2B\d{2})[ -](\d{3})[ -](\d{6})"; r1 = new Regex(pat);
				if (r1.Matches(line).Count != 0) hasState = true;
			}

			// Each match is appended followed by " ,". A non-empty result replaces Tel_land and is
			// sent to the output.
			StringBuilder bldr = new StringBuilder();
			MatchCollection coll = r1.Matches(line);
			for (int i = 0; i < coll.Count; i++)
			{
				Match mat = coll[i];
				String stri = mat.Groups[0].Value;
				bldr.Append(stri); bldr.Append(" ,");
				hasState = true;
			}
			String st = bldr.ToString();
			if (!st.Equals(""))
			{
				this.Tel_land = st;
				upDateTelData();
				return true;
			}
			return false;
		}

		/// <summary>
		/// The address comes from EmailHandler.getEmail. upDateEmailData then appends it when
		/// e-mail output is on, and clears candEmail in that case.
		/// </summary>
		private bool hasEmail(string line, StreamWriter fo)
		{

			this.candEmail = this._EmailHandler.getEmail(line, fo);
			bool noEmail = this.candEmail.Equals("");
			this.upDateEmailData();
			if (noEmail)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// A "fax:" or "fax :" label makes the rest of the line the fax number, which is appended.
		/// A line with "fax" takes the first ddd-ddd-dddd number and appends it. The dddd ddd dddd
		/// fallback makes the call return true without appending anything.
		/// </summary>
		private bool hasFaxNumber(string line, StreamWriter fo)
		{
			int strtsp = line.ToLower().IndexOf("fax:");
			int a = 4;
			if (strtsp == -1)
			{
				strtsp = line.ToLower().IndexOf("fax :"); a = 5;
			}
			if (strtsp != -1)
			{
				this.Tel_Fax = line.Substring(strtsp + a, line.Length - strtsp - a).Trim();
				this.upDateFaxData();
				return true;
			}
			String pattern = "([,.?-])";
			Regex r3 = new Regex(pattern);
			Match matchD3 = null; MatchCollection matchColl3 = null;
			
            bool foundFax = false;
			if(line.ToLower().IndexOf("fax") != -1)
            {
                String src = @"\d{3}-\d{3}-\d{4}";
                r3 = new Regex(src);
                matchD3 = null;
                matchColl3 = r3.Matches(line);
                if (matchColl3 != null && matchColl3.Count != 0) matchD3 = matchColl3[0];
                if (matchD3 != null)
                {
                    this.Tel_Fax = matchD3.Value;
                    foundFax = true;
                    this.upDateFaxData();
                    return true;
                }
            }
			if (!foundFax)
			{
				pattern = @"\d{4} \d{3} \d{4}";
				r3 = new Regex(pattern);
				matchD3 = null;
				matchColl3 = r3.Matches(line);
				if (matchColl3 != null && matchColl3.Count != 0) matchD3 = matchColl3[0];
			}

			if (matchD3 != null)
				if (matchD3.Success)
				{
					this.Tel_Fax = matchD3.Groups[0].Value;
					foundFax = true;
				}
			return foundFax;
		}

		private bool hascandURL(string line, StreamWriter fo)
		{
			String pattern = "([,?])";
			Regex r3 = new Regex(pattern);
			String b = r3.Replace(line, " ");
			pattern = "( +)";
			r3 = new Regex(pattern);
			b = r3.Replace(line, " ");
			pattern = @"((http://)(\x77{3}\.)(\w+)([(.com)(.co.in)(.co.uk)(.org)(.edu)(.net)]+)(/[a-zA-Z~]+))";
			r3 = new Regex(pattern);
			MatchCollection matchColl3 = r3.Matches(line);

			StringBuilder bldr = new StringBuilder();
			bool foundURL = false;
			for (int i = 0; i < matchColl3.Count; i++)
			{
				Match mat = matchColl3[i];
				String stri = mat.Groups[0].Value;
				bldr.Append(stri); bldr.Append(" ,");
				foundURL = true;
			}
			if (!foundURL)
			{
				pattern = @"http://.*";
				r3 = new Regex(pattern);
				matchColl3 = r3.Matches(line);
				for (int i = 0; i < matchColl3.Count; i++)
				{
					Match mat = matchColl3[i];
					String stri = mat.Groups[0].Value;
					bldr.Append(stri); bldr.Append(" ,");
					foundURL = true;
				}
			}
			String st = bldr.ToString();
			if (!st.Equals(""))
			{
				this.candURL += st;
				return true;
			}
			return false;
		}


		/// <summary>
		/// Handles a "Name: value" line with exactly one colon and a label equal to "name" in any
		/// case. The trimmed value becomes candName.
		/// </summary>
		private bool isAsRule18(string nn, string fileName)
		{
			if (nn.IndexOf(':') != -1)
			{
				char[] delimiter = new char[] { ':' };
				String[] keyVal = nn.Split(delimiter);
				if (keyVal.Length == 2)
				{
					if (keyVal[0].Trim().ToLower().Equals("name"))
					{
						candName = keyVal[1].Trim();
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Finds the span from the first to the last capitalised name-set word, ignoring "me". It
		/// accepts the span as exName when any word in it, lower-cased, occurs in the file name.
		/// Example: name words at positions 1 and 3 take words 1 to 3, so the middle word is kept
		/// too.
		/// </summary>
		private bool isAsRule15(string nn, string fileName)
		{
			Regex r = new Regex(@"\s+");
			nn = r.Replace(nn, " ");
			//between two tokens
			char[] delimiter = new char[] { ' ' };
			String[] wd = nn.Split(delimiter);
			int firstOne = -1;
			int lastOne = -1;
			String st = "";
			for (int i = 0; i < wd.Length; i++)
			{
				if (RuleFeatures.AllCapStart(wd[i]) && !wd[i].ToLower().Equals("me"))
				{
					if (FirstNames.contains(wd[i]) || Surnames.contains(wd[i]))
					{
						if (firstOne == -1)
						{
							firstOne = i;
						}
						lastOne = i;
					}
				}
			}

			if (firstOne != -1 && (lastOne != -1))
			{
				bool flag = false;
				for (int i = firstOne; i <= lastOne; i++)
				{
					if (fileName.IndexOf((wd[i].ToLower())) != -1)
					{
						flag = true;
					}
					st = st + wd[i] + " ";
				}
				if (flag)
				{
					this.exName = st.Trim();
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Accepts exName as candName when any of its words, lower-cased, occurs in candEmail.
		/// Example: exName "Alpha Beta" and e-mail "beta.x@host" match on "beta". An empty word
		/// from a double space also matches, because IndexOf of an empty string returns 0.
		/// </summary>
		private bool tallyExNameEmail(string nn, string fileName)
		{
			char[] delimiter = new char[] { ' ' };
			String[] wd = exName.Split(delimiter);
			for (int i = 0; i < wd.Length; i++)
			{
				if (candEmail.IndexOf(wd[i].ToLower()) != -1)
				{
					this.candName = exName;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Takes the user part before '@' and looks for a capitalised line whose lower-cased text
		/// equals it exactly. Example: "alpha@host" matches the line "Alpha".
		/// </summary>
		private bool checkUserNameEmail(List<string> rec)
		{
			int index = candEmail.IndexOf('@');
			if (index != -1)
			{
				String exName = candEmail.Substring(0, index);
				for (int j = 0; j < rec.Count; j++)
				{
					String nn = rec[j];
					if (RuleFeatures.AllCapStart(nn))
					{
						if (nn.ToLower().Equals(exName)) {
							candName = nn;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Appends each non-empty address part in a fixed order: AddressLine, Municipality, Region,
		/// PostalCode, Country. Nothing is appended when address output is off.
		/// </summary>
		private void upDateAddressData()
		{
			if (!this.projectData._chkAddress)
				return;

			if (!this.AddressLine.Equals(""))
			{
				this.retBuffer.Append("AddressLine^^~" + this.AddressLine + "^^~");
			}

			if (!this.Municipality.Equals(""))
			{
				this.retBuffer.Append("Municipality^^~" + this.Municipality + "^^~");
			}

			if (!this.Region.Equals(""))
			{
				this.retBuffer.Append("Region^^~" + this.Region + "^^~");
			}

			if (!this.PostalCode.Equals(""))
			{
				this.retBuffer.Append("PostalCode^^~" + this.PostalCode + "^^~");
			}

			if (!this.Country.Equals(""))
			{
				this.retBuffer.Append("Country^^~" + this.Country + "^^~");
			}

		}

		/// <summary>
		/// Same output order as the overload above, but taken from a parsed postalAddress. Null
		/// parts are skipped.
		/// </summary>
		private void upDateAddressData(postalAddress po)
		{
			if (!this.projectData._chkAddress)
				return;

			if (po.AddressLine != null && !po.AddressLine.Equals(""))
			{
				this.retBuffer.Append("AddressLine^^~" + po.AddressLine + "^^~");
			}

			if (po.Municipality != null && !po.Municipality.Equals(""))
			{
				this.retBuffer.Append("Municipality^^~" + po.Municipality + "^^~");
			}

			if (po.Region != null && !po.Region.Equals(""))
			{
				this.retBuffer.Append("Region^^~" + po.Region + "^^~");
			}

			if (po.PostalCode != null && !po.PostalCode.Equals(""))
			{
				this.retBuffer.Append("PostalCode^^~" + po.PostalCode + "^^~");
			}

			if (po.Country != null && !po.Country.Equals(""))
			{
				this.retBuffer.Append("Country^^~" + po.Country + "^^~");
			}
		}

		/// <summary>
		/// Every fax must word from index 1 on has to appear in the number text, otherwise nothing
		/// is appended. Index 0 is never tested here, so a list of one word imposes no condition.
		/// An empty number writes a NIL segment with no closing marker.
		/// </summary>
		private void upDateFaxData()
		{

			if (!this.projectData._chkFaxes)
				return;

			for (int i = 1; i < projectData.faxMustWords.Count; i++)
			{
				if (Tel_Fax.IndexOf(projectData.faxMustWords[i]) == -1)
					return;//not acceptable
			}

			if (this.Tel_Fax.Equals(""))
			{
				this.retBuffer.Append("Tel_Fax^^~NIL^^~" + this.Tel_Fax);
			}
			else
			{
				this.retBuffer.Append("Tel_Fax^^~" + this.Tel_Fax + "^^~");
			}
		}

		/// <summary>
		/// Same must-word rule as for faxes, using the phone list. An empty number writes a NIL
		/// segment ended by CRLF instead of the closing marker.
		/// </summary>
		private void upDateTelData()
		{

			if (!this.projectData._chkPhones)
				return;

			for (int i = 1; i < projectData.phoneMustWords.Count; i++)
			{
				if (Tel_land.IndexOf(projectData.phoneMustWords[i]) == -1)
					return;//not acceptable
			}
			if (this.Tel_land.Equals(""))
			{
				this.retBuffer.Append("Phone^^~NIL^^~" + this.Tel_land + "\r\n");
			}
			else
			{
				this.retBuffer.Append("Phone^^~" + this.Tel_land + "^^~");
			}
		}

		/// <summary>
		/// Clears candEmail whether or not anything was appended, so the same address is not
		/// written twice.
		/// </summary>
		private void upDateEmailData()
		{

			if (!this.projectData._chkEmail)
				return;

			if (!this.candEmail.Equals(""))
			{
				this.retBuffer.Append("E-Mail^^~" + this.candEmail + "^^~"); this.emailIDsGot++;
			}
			this.candEmail = "";
		}
		internal bool getPostalAddress(String annotString)
		{
			bool foundAddress = false;
			int sp1 = annotString.IndexOf("$$BN");
			int sp2 = annotString.IndexOf("$$SN", sp1 + 4);
			int sp3 = annotString.IndexOf("$$CN", sp2 + 4);
			int sp4 = annotString.IndexOf("$$STU", sp3 + 4);
			if (sp1 != -1)
			{
				if (sp2 != -1)
				{
					if (sp3 != -1)
					{
						if (sp4 != -1)
						{
							int sp0 = annotString.IndexOf("@@BN", sp1 + 4);
							String sty = annotString.Substring(sp1 + 4, sp0 - sp1 - 4).Trim();
							sp0 = annotString.IndexOf("@@SN", sp2 + 4);
							sty = sty + " " + annotString.Substring(sp2 + 4, sp0 - sp2 - 4).Trim();

							this.AddressLine = sty;
							sp0 = annotString.IndexOf("@@CN", sp3 + 4);
							sty = annotString.Substring(sp3 + 4, sp0 - sp3 - 4).Trim();
							this.Municipality = sty;
							int sp5 = annotString.IndexOf("$$ZI", sp4 + 5);
							sty = annotString.Substring(sp4 + 5, sp5 - sp4 - 5).Trim();
							this.Region = sty;
							sp0 = annotString.IndexOf("@@ZI", sp5 + 4);
							sty = annotString.Substring(sp5 + 4, sp0 - sp5 - 4).Trim();
							this.PostalCode = sty;
							this.Country = "USA";
							foundAddress = true;
						}
					}
				}

				// Second attempt, used when the street tag is missing. The street is whatever lies
				// between @@BN and $$CN.
				sp3 = annotString.IndexOf("$$CN", sp1 + 4);
				sp4 = annotString.IndexOf("$$STU", sp3 + 4);

				if (!foundAddress)
				{
					if (sp3 != -1)
					{
						if (sp4 != -1)
						{
							int sp0 = annotString.IndexOf("@@BN", sp1 + 4);
							String sty = annotString.Substring(sp1 + 4, sp0 - sp1 - 4).Trim();
							sty = sty + " " + annotString.Substring(sp0 + 4, sp3 - sp0 - 4).Trim();

							this.AddressLine = sty;
							sp0 = annotString.IndexOf("@@CN", sp3 + 4);
							sty = annotString.Substring(sp3 + 4, sp0 - sp3 - 4).Trim();
							this.Municipality = sty;
							int sp5 = annotString.IndexOf("$$ZI", sp4 + 5);
							sty = annotString.Substring(sp4 + 5, sp5 - sp4 - 5).Trim();
							this.Region = sty;
							sp0 = annotString.IndexOf("@@ZI", sp5 + 4);
							sty = annotString.Substring(sp5 + 4, sp0 - sp5 - 4).Trim();
							this.PostalCode = sty;
							this.Country = "USA";
							foundAddress = true;
						}
					}
				}
			}

			this.upDateAddressData();
			this.initStart();
			return foundAddress;
		}

		/// <summary>
		/// Walks the lines as a state machine. inAddress scans for contact details and a first
		/// address line. inCity expects a city, unit or street, inState a state or code, and
		/// inCountry and inZip a postal code. Name rules are tried first on each line, and a
		/// completed address is flushed when the next line reaches the else branch. rec must not be
		/// empty, because rec[0] is read first.
		/// </summary>
		private bool hasAddress(List<string> rec, StreamWriter fo, string fileName, bool logOn)
		{
			bool foundAddress = false;
			bool foundURL = false;
			bool inAddress = true;

			bool inCity = false;
			bool inState = false;
			bool inCountry = false;
			bool inZip = false;

			string UnitStreetLine = "";
			int streetCount = 0;
			int countIt = 0;

			bool foundName = false;
			bool foundEmail = false;
			bool foundMobile = false;
			bool foundFax = false;
			bool foundLand = false;

			string firstExName = rec[0].Trim();

			for (int j = 0; j < rec.Count; j++)
			{
				string line = rec[j];
				string llines = line.ToLower();
				// Empty lines and lines equal to a Starter heading word are skipped entirely.
				if (!line.Equals("") && !Starters.contains(line))
				{
					foundFax = false;

					// When the first line is a heading such as "resume", a capitalised second line
					// with no colon and no "personal details" is taken as the name.
					if (!foundName && j == 1 && llines.IndexOf("personal details") == -1 && line.IndexOf(':') == -1 && this.Starters.contains(firstExName) && RuleFeatures.AllCapStart(line))
					{
						foundName = true; this.candName = line;
						inAddress = true;
						inCity = false;
					}
					else if (!foundName && !this.exName.Equals("") && this.exName.IndexOf(".com") == -1 && line.IndexOf(this.exName) != -1)
					{
						foundName = true; this.candName = this.exName;
						inAddress = true;
						inCity = false;
					}
					else if (!foundName && isAsRule15(line, fileName))
					{
						foundName = true; this.candName = this.exName;
						inAddress = true;
						inCity = false;
					}
					else if (!foundName && isAsRule18(line, fileName))
					{
						foundName = true;
						inAddress = true;
						inCity = false;
					}
					else
					{

						// The previous line completed an address, so its parts are written out and
						// scanning returns to inAddress.
						if (foundAddress)
						{
							this.upDateAddressData();
							foundAddress = false;
							inAddress = true; inCity = false;
						}

						if (!foundName)
							if (getName(line, fo, fileName, j))
							{
								foundName = true;
							}

						if (j > rec.Count - 10)
						{
							if (line.IndexOf("©") != -1 && line.IndexOf(this.exName.Trim()) != -1)
							{
								this.candName = this.exName.Trim();
							}
						}

						if (inAddress)
						{
							countIt = 0;
							if (j > 0) this.contextLine = rec[j - 1];
							// Starting fresh: pending unit text and the address fields are
							// cleared.
							if (!foundAddress)
							{
								UnitStreetLine = ""; initStart();
							}
							if (!foundEmail)
								if (this.hasEmail(llines, fo))
								{
									// The flag is reset straight away, so every inAddress line is
									// checked for e-mail again.
									foundEmail = true;
									upDateEmailData();
									foundEmail = false;
								}

							if (!foundLand)
							{
								// A landline also sets foundEmail. This stops later e-mail checks
								// and enables the e-mail-based name checks below.
								if (this.hasLandNumber(llines, fo))
								{
									foundLand = true;
									foundEmail = true;
								}
							}

							if (hasMobileNumber(llines, fo))
							{
								foundMobile = true;
							}

							if (hasFaxNumber(llines, fo))
							{
								foundFax = true;
							}

							// The first address line switches the state to inCity. The same line
							// is checked once more for name and contacts, and continue moves on so
							// this line is not run through the URL and name-from-email steps.
							if (!foundAddress && this.hasAddresLine(llines, fo))
							{
								if (!foundName)
									if (getName(line, fo, fileName, j))
									{
										foundName = true;
									}

								if (!foundEmail)
									if (this.hasEmail(llines, fo))
									{
										foundEmail = true;
									}

								if (!foundLand)
								{
									if (this.hasLandNumber(llines, fo))
									{
										foundEmail = true;
									}
								}

								if (hasMobileNumber(llines, fo))
								{
									foundMobile = true;
								}

								if (!foundFax && hasFaxNumber(llines, fo))
								{
									foundFax = false;
								}

								inCity = true;
								inAddress = false;
								continue;
							}

							if (!foundURL)
							{
								this.hascandURL(llines, fo);
							}

							// Name from e-mail: a word of exName found in the address, or the user
							// part equal to a capitalised line.
							if (!foundName)
							{
								if (foundEmail)
								{
									if (!(this.exName.Equals("")) && tallyExNameEmail(line, fileName))
									{
										foundName = true;
									}
								}
							}

							//email ID has some part of name
							if (!foundName)
							{
								if (foundEmail)
								{
									if (this.checkUserNameEmail(rec))
									{
										foundName = true;
									}
								}
							}

							if (foundAddress && foundName && foundURL && foundMobile && foundEmail)
							{
								break;
							}
						}
						else if (inCity)
						{
							// A city word followed by an Indian PIN on the same line completes the
							// address. Otherwise the pending unit text joins AddressLine, and the
							// line is checked for a country (then a PIN or inZip) or for a state
							// with a US ZIP (then USA). Failing both, the state moves to inState.
							if (containsDictionaryWord(llines, "cities"))
							{
								if (!foundMobile && !foundEmail)
									this.hasEmail(llines, fo);

								if (this.parseIndiaZIPCode(line, fo))
								{
									foundAddress = true;
								}
								else
								{
									if (!UnitStreetLine.Equals(""))
										AddressLine += UnitStreetLine;
									if (containsDictionaryWord(llines, "countries"))
									{
										if (this.parseIndiaZIPCode(line, fo))
										{
											foundAddress = true;
										}
										else
										{
											inZip = true; inState = false;
										}
									}
									else if (containsDictionaryWord(llines, "states") && this.parseUSCode(line, fo))
									{
										this.Country = "USA";
										foundAddress = true;
									}
									else
									{
										inState = true; inCity = false;
										if (!foundMobile && !foundEmail && this.hasEmail(llines, fo))
										{
											foundMobile = true;
										}

										if (!foundMobile && hasMobileNumber(llines, fo))
										{
											foundMobile = true;
										}

										if (foundLand && hasLandNumber(llines, fo))
										{
											foundMobile = true;
										}
									}
								}
							}
							else if (containsDictionaryWord(llines, "unitAbs"))
							{
								AddressLine += line;
							}
							else if (containsDictionaryWord(llines, "streetAbs") ||
								containsDictionaryWord(llines, "directions"))
							{
								if (streetCount < 3 && !UnitStreetLine.Equals(""))
								{
									AddressLine += UnitStreetLine;
									streetCount++;
								}
								UnitStreetLine = "";
								AddressLine += ", " + line + ", ";
							}
							else if (this.unitNumber(llines, fo))
							{
								UnitStreetLine += rec[j] + ", ";
							}

							else
								if (countIt == 0)
								{
									string textt = "";
									if (!foundMobile && this.hasMobileNumber(llines, fo))
									{
										if (!foundEmail && this.hasEmail(llines, fo))
										{
											if (llines.IndexOf("phone:") == -1)
											{
												int sp = llines.IndexOf(Tel_mob);
												textt = line.Substring(0, sp);
											}
											else
											{
												int sps = llines.IndexOf("phone:");
												textt = line.Substring(0, sps);
											}
										}
									}
									if (!textt.Equals(""))
									{
										UnitStreetLine += textt + ", ";
										countIt = 1;
									}
								}
								else
									if (this.parseIndiaZIPCode(rec[j], fo))
									{
										AddressLine += UnitStreetLine + ", ";
										foundAddress = true;
										inState = false;
									}
									else
									{
										inCity = false;
										UnitStreetLine = "";
										inAddress = true;

										if (!foundMobile && !foundEmail && this.hasEmail(llines, fo))
										{
											foundEmail = true;
										}

										if (!foundMobile && hasMobileNumber(llines, fo))
										{
											foundMobile = true;
										}
										if (foundLand && this.hasLandNumber(llines, fo))
										{
											foundLand = true;
											foundMobile = true;
										}
									}
						}
						else if (inState)
						{
							if (this.parseIndiaZIPCode(rec[j], fo))
							{
								foundAddress = true;
								inState = false;
							}
							else if (containsDictionaryWord(llines, "states"))
							{
								if (this.parseUSCode(line, fo))
								{
									this.Country = "USA";
									foundAddress = true;
									if (!foundURL)
									{
										this.hascandURL(llines, fo);
									}
									if (!foundEmail)
									{
										this.hasEmail(llines, fo);
									}
									if (this.hasMobileNumber(llines, fo))
									{
									}
								}
								else if (this.parseZIPCanadaCode(line, fo))
								{
									if (!foundURL)
									{
										this.hascandURL(llines, fo);
									}
									if (!foundEmail)
									{
										this.hasEmail(llines, fo);
									}
									this.hasMobileNumber(llines, fo);
									inCountry = true;
									inState = false;
									this.Country = "Canada";
									foundAddress = true;
								}
								else
								{
									inCountry = true;
									inState = false;
								}
							}
							else
								if (this.parseUKZIPCode(line, fo))
								{
									this.Country = "UK";
									foundAddress = true;
								}
								else if (containsDictionaryWord(llines, "countries"))
								{
									if (this.parseZIPCanadaCode(line, fo))
									{
										foundAddress = true;
									}
									else
									{
										inZip = true; inState = false;
									}
								}
								else
								{
									inState = false;
									inAddress = true;
								}
						}
						else if (inCountry)
						{
							// A country word moves the state to inZip, but this same line is still
							// tried for a US code (lower-cased, then as written) or a Canadian
							// code.
							if (containsDictionaryWord(llines, "countries"))
							{
								inZip = true;
								inCountry = false;
							}
							if (this.parseUSCode(llines, fo))
							{
								foundAddress = true;
							}
							else if (this.parseZIPCanadaCode(line, fo))
							{
								foundAddress = true;
							}
							else if (this.parseUSCode(rec[j], fo))
							{
								foundAddress = true;
							}
						}
						else if (inZip)
						{
							if (this.parseUSCode(rec[j], fo))
							{
								foundAddress = true;
							}
							else if (this.parseZIPCanadaCode(rec[j], fo))
							{
								foundAddress = true;
							}
							else if (this.parseUSCode(rec[j], fo))
							{
								foundAddress = true;
							}
							else
							{
								//garbage inclusion
								if (!foundURL)
								{
									this.hascandURL(llines, fo);
								}

								if (!foundEmail)
								{
									this.hasEmail(llines, fo);
								}
								this.hasMobileNumber(llines, fo);
								if (!foundName)
									if (getName(line, fo, fileName, j))
									{
										foundName = true;
									}
								foundAddress = true;
							}
						}
					}
				}
			}
			return foundAddress;
		}

		/// <summary>
		/// Normalises commas and removes dots, then marks address parts with tags for
		/// getPostalAddress. The building number is a leading run of 1-5 digits. The street runs
		/// from after it to the end when the last word is a unit or street abbreviation. The city
		/// is the whole string. State and zip are a leading two-letter state followed by five
		/// digits.
		/// </summary>
		internal String addDictTags(String inString)
		{

			inString = inString.Replace(",", " ,");
			inString = inString.Replace(",", ", ");
			inString = inString.Replace(".", "");

			Regex r3 = new Regex(@"\s+");
			inString = r3.Replace(inString, " ");
			inString = inString.Trim();

			char[] delimiter = new char[1];
			delimiter[0] = ' ';
			int sp = 0;
			int len = 0;
			try
			{
				r3 = new Regex(@"\d{1,5}");
				if (r3.IsMatch(inString))
				{
					Match match = r3.Matches(inString)[0];
					sp = match.Index;
					if (sp == 0)
					{
						// 5 is the length of "$$BN ". Example: "12 oak st" becomes "$$BN 12 @@BN
						// oak st".
						inString = inString.Insert(sp, "$$BN ");
						len = match.Length;
						inString = inString.Insert(sp + 5 + len, " @@BN ");
					}
				}


				String[] wds = inString.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
				String last = wds[wds.Length - 1];
				if (this.unitAbs.contains(last) || this.streetAbs.contains(last))
				{
					// 11 is the length of "$$BN " and " @@BN " together. In the example, sp
					// becomes 0+2+11=13, where " oak st" starts, giving "$$BN 12 @@BN $$SN  oak st
					// @@SN ".
					sp = sp + len + 11;
					inString = inString.Insert(sp, "$$SN ");
					len = inString.Length;
					inString = inString.Insert(len, " @@SN ");
				}

				if (this.cities.contains(inString))
				{
					inString = inString.Insert(0, "$$CN ");
					len = inString.Length;
					inString = inString.Insert(len, " @@CN ");
				}

				// The fixed offsets assume two letters, one space and five digits at the start.
				// For "il 62704" the inserts at 0, 9 and 19 give "$$STU il $$ZI 62704 @@ZI", and "
				// @@STU " is then appended.
				if (wds.Length > 1 && wds[0].Length == 2 && this.states.contains(wds[0]))
				{
					r3 = new Regex(@"\d\d\d\d\d");
					if (r3.IsMatch(wds[1]))
					{
						inString = inString.Insert(0, "$$STU ");
						inString = inString.Insert(9, "$$ZI ");
						inString = inString.Insert(19, " @@ZI");
						len = inString.Length;
						inString = inString.Insert(len, " @@STU ");
					}
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}


			return inString;
		}

		/// <summary>
		/// Treats CRLF and commas alike as separators, tags each piece, joins the pieces with " ,"
		/// and parses the result as one tagged string.
		/// </summary>
		private bool hasAddressSimple(string pageText, StreamWriter fo)
		{
			pageText = pageText.Replace("\r\n", ",");
			char[] delimiter = new char[1];
			delimiter[0] = ',';
			String[] words = pageText.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
			String allPageText = "";
			for (int i = 0; i < words.Length; i++)
			{
				String wr = words[i];
				wr = addDictTags(wr);
				Console.WriteLine(wr);

				allPageText = allPageText + wr + " ,";
			}
			return this.getPostalAddress(allPageText);
		}

		/// <summary>
		/// Collapses whitespace and turns every comma-separated piece into its own entry before
		/// hasAddress runs. Results stay in the fields and retBuffer, and the method always returns
		/// an empty string.
		/// </summary>
		internal String extractContactInfo(List<string> rec, StreamWriter fo, String fileName, bool logOn)
		{
			//seperate out sentences using comma sepertor
			List<String> l = new List<String>();
			for (int i = 0; i < rec.Count; i++)
			{
				String line = rec[i];
				String r3 = @"\s+";
				Regex r2 = new Regex(r3);
				line = r2.Replace(line, " ");
				line = line.Trim();

				if (line.IndexOf(',') == -1)
				{
					l.Add(line);
				}
				else
				{
					char[] delimiter = new char[] { ',' };
					String[] arr = line.Split(delimiter);
					for (int j = 0; j < arr.Length; j++)
					{
						arr[j] = arr[j].Trim();
						l.Add(arr[j]);
					}
				}
			}

			if (!hasAddress(l, fo, fileName, logOn))
			{
				Console.WriteLine("NoAddress");
			}
			else
			{
				Console.WriteLine("AddressFound" + fileName);
			}

			return "";
		}

		/// <summary>
		/// Runs the land, mobile and fax detectors on every line and returns the whole buffer,
		/// including segments appended before this call. The writer for logFile overwrites that
		/// file.
		/// </summary>
		internal String PhoneParser(List<String> lines, String logFile)
		{
			String pageRet = "";
			try
			{
				StreamWriter fo = new StreamWriter(logFile);
				fo.AutoFlush = true;
				for (int i = 0; i < lines.Count; i++)
				{
					String line = lines[i];
					if (hasLandNumber(line, fo))
						;
					if (hasMobileNumber(line, fo))
						;
					if (hasFaxNumber(line, fo))
						;
				}
				pageRet = this.retBuffer.ToString();
				fo.Flush();
				fo.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}

			return pageRet;
		}
		/// <summary>
		/// Stores each trimmed line as a pattern, compiled with RegexOptions.Compiled and
		/// IgnoreCase. Blank lines are kept, and an empty pattern matches every line.
		/// </summary>
		internal void loadPhoneRules(string file)
		{
			this.pats = new List<String>();
			try
			{
				StreamReader sr = new StreamReader(file);
				String inn = "";
				while ((inn = sr.ReadLine()) != null)
				{
					inn = inn.Trim();
					this.pats.Add(inn);
				}
				sr.Close();

				this.rgxc = new Regex[this.pats.Count];
				for (int i = 0; i < this.pats.Count; i++)
				{
					this.rgxc[i] = new Regex(this.pats[i], RegexOptions.Compiled | RegexOptions.IgnoreCase);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
		}
		/// <summary>
		/// For each line, only the first pattern that matches is used, and cand is the text of its
		/// first match. The line is labelled Phone, Fax or PhoneOrFax from the prefixes and must
		/// words in projectData.
		/// </summary>
		internal String PhoneParserRuleBased(List<String> lines, String logFile)
		{
			String pageRet = "";
			try
			{
				StreamWriter fo = new StreamWriter(logFile);
				fo.AutoFlush = true;
				for (int i = 0; i < lines.Count; i++)
				{
					String line = lines[i];
					String cand = "";
					bool matchOnly = false;
					for (int j = 0; j < this.pats.Count; j++)
					{
						if (this.rgxc[j].IsMatch(line))
						{
							cand = this.rgxc[j].Matches(line)[0].Groups[0].Value;
							// Scanning stops at the first phone prefix found in the line. A
							// must-word list of one entry accepts at once. Otherwise one Phone
							// segment is appended per must word (from index 1) present, so two
							// such words give two entries.
							for (int k = 1; k < projectData.acceptablePhonePrefixes.Count; k++)
							{
								if (line.IndexOf(projectData.acceptablePhonePrefixes[k]) != -1)
								{
									if (projectData.phoneMustWords.Count == 1)
									{
										this.retBuffer.Append("Phone^^~" + cand + "^^~");
										matchOnly = true;
										break;
									}
									for (int z = 1; z < projectData.phoneMustWords.Count; z++)
									{
										if (line.IndexOf(projectData.phoneMustWords[z]) != -1)
										{
											this.retBuffer.Append("Phone^^~" + cand + "^^~");
											matchOnly = true;
										}
									}
									break;
								}
							}
							// Faxes are checked only when no Phone segment was appended, with the
							// same rules using the fax lists.
							if (!matchOnly)
							{
								for (int k = 1; k < projectData.acceptableFaxPrefixes.Count; k++)
								{
									if (line.IndexOf(projectData.acceptableFaxPrefixes[k]) != -1)
									{
										if (projectData.faxMustWords.Count == 1)
										{
											this.retBuffer.Append("Fax^^~" + cand + "^^~");
											matchOnly = true;
											break;
										}
										for (int z = 1; z < projectData.faxMustWords.Count; z++)
										{
											if (line.IndexOf(projectData.faxMustWords[z]) != -1)
											{
												this.retBuffer.Append("Fax^^~" + cand + "^^~");
												matchOnly = true;
											}
										}
										break;
									}
								}
							}
							// Still unlabelled, a must word alone, from either list and with no
							// prefix, gives a PhoneOrFax segment.
							if (!matchOnly)
							{
								for (int k = 1; k < projectData.phoneMustWords.Count; k++)
								{
									if (line.IndexOf(projectData.phoneMustWords[k]) != -1)
									{
										this.retBuffer.Append("PhoneOrFax^^~" + cand + "^^~");
										matchOnly = true;
									}
								}
							}
							if (!matchOnly)
							{
								for (int k = 1; k < projectData.faxMustWords.Count; k++)
								{
									if (line.IndexOf(projectData.faxMustWords[k]) != -1)
									{
										this.retBuffer.Append("PhoneOrFax^^~" + cand + "^^~");
										matchOnly = true;
									}
								}
							}
							// With no extra must words in either list, any match is kept as
							// PhoneOrFax.
							if (!matchOnly && projectData.phoneMustWords.Count == 1 && projectData.faxMustWords.Count == 1)
							{
								this.retBuffer.Append("PhoneOrFax^^~" + cand + "^^~");
							}
							break;

						}
					}
				}
				pageRet = this.retBuffer.ToString();
				fo.Flush();
				fo.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);

			}

			return pageRet;
		}

		/// <summary>
		/// Passes each line to hasEmail, which appends any address found to retBuffer.
		/// </summary>
		internal void emailParse(List<String> lines, String logFile)
		{
			try
			{
				StreamWriter fo = new StreamWriter(logFile);
				fo.AutoFlush = true;
				for (int i = 0; i < lines.Count; i++)
				{
					String line = lines[i];
					if (this.hasEmail(line, fo)) ;
				}

				fo.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// Any exception from tagging or parsing, such as a missing closing tag, is caught here and
		/// printed.
		/// </summary>
		internal void addressParse(String lines, String logFile)
		{
			try
			{

				StreamWriter fo = new StreamWriter(logFile);
				fo.AutoFlush = true;

				this.hasAddressSimple(lines, fo);

				fo.Close();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// True when the line contains a digit, comma or hyphen anywhere, so any line with a comma
		/// counts.
		/// </summary>
		internal bool hasBuildingNum (String line)
		{
            Regex rgx = new Regex("[0-9,-]+");
            
            if(rgx.IsMatch(line))
                return true;
            else return false;
        }
        
        /// <summary>
        /// Tries each rule pattern in order. On a match it works out the country: a US ZIP in
        /// Region gives U.S.A, then an Indian PIN, then an Australian state and code, then a
        /// Canadian province, then a UK code. The result is accepted only if AddressLine holds a
        /// unit or street abbreviation. Then the parts are appended and the search stops, otherwise
        /// the next pattern is tried.
        /// </summary>
        internal bool parsePOAddress(String address, ref postalAddress po)
        {
            bool retVal = false;

            foreach (IntPostalAddPattern pattern in paRules)
            {
                if (pattern.matchesExample(address, this,ref po))
                {
                    // parseUSCode writes the PostalCode field, so it is cleared first to read only
                    // this Region's result.
                    PostalCode = "";
                    if (po.Region != null)
                        parseUSCode(po.Region,null );

                    if (po.AddressLine != null)
                    {
                        if (po.AddressLine.StartsWith("Address:"))
                        {
                            // 8 is the length of "Address:".
                            po.AddressLine = po.AddressLine.Substring(8, po.AddressLine.Length - 8).Trim();
                        }
                    }

                    if (!PostalCode.Equals(""))
                    {
                        po.Country = "U.S.A";
                        po.PostalCode = PostalCode;
                        // PostalCode is non-empty only when Region was non-null, so Region is safe
                        // to use here. Region is cut back to the text before the ZIP.
                        int index = po.Region.IndexOf(PostalCode);
                        if (index != -1)
                        {
                            po.Region = po.Region.Substring(0, index).Trim();
                        }
                    }
                    else
                    {
                        PostalCode = this.getIndiaZIPCode(address);
                        if (!PostalCode.Equals(""))
                        {
                            po.Country = "India";
                            po.PostalCode = PostalCode;
                        }
                        else
                        {
                            string state;
                            string zip;

                            state = "";
                            zip = "";
                            getAustraliaState(address, ref state, ref zip);
                            // Canada sets only the country, and only when a province abbreviation
                            // was seen. The UK is tried only when Canada found neither a province
                            // nor a code.
                            if (state.Equals("") && zip.Equals(""))
                            {
                                state = "";
                                zip = "";
                                getCanadaZip(address, ref state, ref zip);
                                if (!state.Equals(""))
                                {
                                    po.Country = "Canada";
                                }
                                if (state.Equals("") && zip.Equals(""))
                                {
                                    getUKZip(address, ref state, ref zip);
                                    if (!zip.Equals(""))
                                    {
                                        po.Country = "UK"; po.PostalCode = zip;
                                    }
                                }
                            }
                            else
                            {
                                po.Country = "Australia";po.Region = state;
                                po.PostalCode = zip;
                            }

                        }
                    }
                    // po.AddressLine must be non-null here, because containsDictionaryWord splits
                    // it.
                    if (this.containsDictionaryWord(po.AddressLine, "unitAbs") ||
                    		this.containsDictionaryWord(po.AddressLine, "streetAbs"))
                    {
                        this.upDateAddressData(po);
                        retVal = true;
                        break;
                    }
                    continue;
                }
                Console.Write(".");
            }
            return retVal;
        }

        /// <summary>
        /// Decides whether the segment before the current one still belongs to the address. State
        /// or country words say no. A single numeric token, a single word with a capital letter, or
        /// a segment starting with "Address" says yes.
        /// </summary>
        private bool goodNext(string next)
        {
            next = next.Replace(".", "");
            char[] delimiter = new char[] {' '};
            String[] words = next.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            if (containsDictionaryWord(next, "countries") ||
                containsDictionaryWord(next, "states") )
            {
                return false;
            }

            Regex rgx = new Regex(@"\b[\d,]+$");
            if (words.Length == 1 && rgx.IsMatch(next))
            {
                return true;
            }

            if (next.IndexOf(" ") == -1)
            {
                Regex regx = new Regex(@"[A-Z]\w*");
                if (regx.IsMatch(next))
                    return true;
            }

            if (next.StartsWith("Address"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for a one-word segment with a digit, comma, hyphen or slash, or with "No", any
        /// character and digits. It is also true for "P B No" followed by digits anywhere in the
        /// line.
        /// </summary>
        private bool HNOnly(String line)
        {
            char[] delimiter = new char[1];
            delimiter[0] = ' ';
            String[] words = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            Regex regx = new Regex(@"[0-9,-,/]+");
            if (words.Length == 1)
            {

                if (regx.IsMatch(line))
                    return true;

                regx = new Regex(@"No.[0-9]+");
                if (regx.IsMatch(line))
                    return true;
            }
            regx = new Regex(@"P B No [0-9]+");
            if (regx.IsMatch(line))
                return true;

            return false;
        }

        /// <summary>
        /// True when any word of the line contains a digit.
        /// </summary>
        private bool singleD(string line)
        {
            char[] delimiter = new char[1];
            delimiter[0]=' ';
            String[] words = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
            {
                Regex regi = new Regex(@"\d");
                if (regi.IsMatch(words[i]))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Splits the page on CRLF and commas and walks the segments from last to first. A country
        /// or state segment, or one with a postal code, marks the end of an address. Walking on, a
        /// house-number-only segment, an "Address:" segment, or a street-type segment whose
        /// predecessor is not a continuation marks the start. Segments from start to end are then
        /// joined and parsed. Example: end at segment 7 and start at 4 give "w4 , w5 , w6 , w7".
        /// </summary>
        internal  void addressParseRapier(String pageText)
        {
            try
            {
                pageText = pageText.Replace("\r\n", ",");
                char[] delimiter = new char[1];
                delimiter[0] = ',';
                String[] words = pageText.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                int lineNoStreets = -1;

                String add = "";
                String nxt = "";
                bool streetAbsFound = false;

                for (int i = words.Length - 1; i >= 0; i--)
                {
                    String prev = words[i].Trim();
                    
                    String next = "";
                    // next is the segment before prev, or empty when i is 1 or 0.
                    if (i > 1)
                    {
                        next = words[i - 1].Trim();
                    }
                    
                    String regD = @"\b\.";
                    Regex rgx = new Regex(regD);
                    if (rgx.IsMatch(prev))
                    {
                        prev = rgx.Replace(prev, "");
                    }
                    // Countries may not contain a digit or street words. A state may not contain
                    // street words. hasCountryZIP receives an empty prev.
                    if(!streetAbsFound)
                        if ((this.containsDictionaryWord(prev, "countries") && !singleD(prev) && !this.containsDictionaryWord(prev, "unitAbs") && !this.containsDictionaryWord(prev, "streetAbs"))
                         || (this.containsDictionaryWord(prev, "states") && !this.containsDictionaryWord(prev, "unitAbs") && !this.containsDictionaryWord(prev, "streetAbs"))
                         || this.hasCountryZIP("", prev, next, ref nxt))
                        {
                             lineNoStreets = i;
                             streetAbsFound = true;
                        }

                    //postal code can be part of nb
                    if (lineNoStreets != -1)
                    {
                        
                        if ((HNOnly(prev) && !this.containsDictionaryWord(next, "unitAbs") && !this.containsDictionaryWord(next, "streetAbs")) ||
                            prev.StartsWith("Address:")
                            || ((this.containsDictionaryWord(prev, "unitAbs") || this.containsDictionaryWord(prev, "streetAbs")
                            || this.containsDictionaryWord(prev, "directions"))
                            && (!goodNext(next)
                            && !this.containsDictionaryWord(next, "unitAbs")
                                && !this.containsDictionaryWord(next, "streetAbs")
                                && !this.containsDictionaryWord(next, "directions")
                            )))
                        {
                            postalAddress po = new postalAddress();
                            if (streetAbsFound && i == lineNoStreets && prev.IndexOf(",") != -1)
                            {
                                parsePOAddress(prev, ref po);
                            }
                            else
                                if (streetAbsFound && i != lineNoStreets)
                                {
                                    for (int j = i; j <= lineNoStreets; j++)
                                    {
                                        if (j != lineNoStreets)
                                            add = add + words[j] + " , ";
                                        else
                                        
                                            add += words[j] ;
                                    }

                                    add = add.Replace(".", "");
                                    add = add.Trim();
                                    parsePOAddress(add, ref po);

                                    // Resets after parsing so an earlier address on the page can
                                    // be found as the walk continues.
                                    streetAbsFound = false;
                                    lineNoStreets = -1;
                                    add = "";
                                }
                        }

                    }

                    // An end marker more than nine segments behind is dropped, so unrelated lines
                    // are not joined.
                    if (lineNoStreets != -1 && lineNoStreets - i > 9)
                    {
                        lineNoStreets = -1; streetAbsFound = false;
                    }
                    Console.WriteLine(prev);

                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }
        /// <summary>
        /// Sections are separated by lines starting with the hash run. Words before the first
        /// separator are ignored, sections 1 to 8 fill street, unit, direction, city, state,
        /// country, first-name and surname sets, and later sections are ignored. Every word is
        /// lower-cased and trimmed, and duplicates are skipped.
        /// </summary>
        internal void loadAddresDictionaries(String dictFile)
        {
            try
            {
                StreamReader sr = new StreamReader(dictFile);
                String inn = "";
                int type = 0;
                while ((inn = sr.ReadLine()) != null)
                {
                    if (!inn.Equals(""))
                    {
                        if (inn.StartsWith("##################"))
                        {
                            type++;
                        }
                        else
                        {
                            inn = inn.ToLower();
                            inn = inn.Trim();
                            if (type == 1)
                            {
                                if (!this.streetAbs.Contains(inn))
                                    this.streetAbs.Add(inn);
                            }
                            else
                                if (type == 2)
                                {
                                    if (!this.unitAbs.Contains(inn))
                                        this.unitAbs.Add(inn);
                                }
                                else if (type == 3)
                                {
                                    if (!this.directions.Contains(inn))
                                        this.directions.Add(inn);
                                }
                                else if (type == 4)
                                {
                                    if (!this.cities.Contains(inn))
                                        this.cities.Add(inn);
                                }
                                else if (type == 5)
                                {
                                    if (!this.states.Contains(inn))
                                        this.states.Add(inn);
                                }
                                else if (type == 6)
                                {
                                    if (!this.countries.Contains(inn))
                                        this.countries.Add(inn);
                                }
                                else
                                    if (type == 7)
                                    {
                                        if (!FirstNames.Contains(inn))
                                            FirstNames.Add(inn);
                                    }
                                    else
                                        if (type == 8)
                                        {
                                            if (!Surnames.Contains(inn))
                                                Surnames.Add(inn);
                                        }
                        }
                    }
                }

                Console.WriteLine("Done Reading Standard words!!!");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Splits on CR and LF and drops empty lines. Phone and e-mail passes run on these lines,
        /// while the address pass gets the raw page text. The buffer already holds what
        /// PhoneParserRuleBased returned, so ret is replaced by the full buffer, which is then
        /// emptied and logged.
        /// </summary>
        internal String getContacts(List<Token> tokens, string pageText)
        {
            ProjectData pd = projectData;
            string ret = "";
            List<String> lines = new List<String>();
            char[] delimit = new char[]{'\r','\n'};
            String[] pages = pageText.Split(delimit);
            for (int i = 0; i < pages.Length; i++)
                if (!pages[i].Equals(""))
                    lines.Add(pages[i]);

            if (pd._chkPhones)
            {
                ret += PhoneParserRuleBased(lines, "munna.txt");
            }

            if (pd._chkEmail)
            {
                emailParse(lines, "munna.txt");
            }
            if (pd._chkAddress)
            {
                addressParseRapier(pageText);
            }

            ret = retBuffer.ToString();
            retBuffer.Remove(0, retBuffer.ToString().Length);
           fo.WriteLine(ret);
            return ret;

        }

        /// <summary>
        /// For each &lt;tag&gt;text&lt;/tag&gt; match, it adds the tag name to the returned list
        /// and the trimmed inner text to text, in the same order. Inner text cannot contain '&lt;',
        /// so nested tags do not match, and the closing name is not compared with the opening one.
        /// </summary>
        internal List<string> getStartTag(string input, ref List<string> text)
        {
            List<string> arr = new List<string>();
            
            Regex rgx = new Regex(@"<(\w+)>([\w,\s,,,#,&,;,\-,/,\.,\(,\,),:,']+)</(\w+)>");
            
            if (rgx.IsMatch(input))
            {
                MatchCollection coll = rgx.Matches(input);
                for (int j = 0; j < coll.Count; j++)
                {
                    GroupCollection groups = coll[j].Groups;
                    for (int i = 1; i < 3; i++)
                    {
                        Group group = groups[i];
                        String st = group.Value.Trim();
                        if (i==1)
                        {
                            arr.Add(st);
                        }
                        else
                        {
                            text.Add(st);
                        }
                    }
                }
            }
            return arr;
        }

        internal void markUSZIPCode(ref string line)
        {
            int sp = 0, len = 0;
            //EG: 53711-7701
            String src = @"((\d{5})-(\d{4}))";
            Regex rgx = new Regex(src);

            if (rgx.Match(line).Success)
            {
                Match matches = rgx.Matches(line)[0];
                sp = matches.Index;
                line = line.Insert(sp, "$$ZU ");
                len = matches.Length;
                line = line.Insert(sp + 5 + len, " @@ZU ");
            }
            else
            {
                src = @"((\d\d\d\d\d))";
                rgx = new Regex(src);
                if (rgx.Match(line).Success)
                {
                    Match matches = rgx.Matches(line)[0];
                    sp = matches.Index;
                    line = line.Insert(sp, "$$ZU ");
                    len = matches.Length;
                    line = line.Insert(sp + 5 + len, " @@ZU ");
                }
            }
        }
        /// <summary>
        /// Tries India, UK, US, Canada and Australia in that order and stops at the first hit. Only
        /// the UK check writes zip.
        /// </summary>
        internal bool isCountryZIP(string prev, string line, string next, ref String zip)
        {
            if (this.isIndiaZIPCode(prev, line, next, ref zip) || this.isUKZIPCode(prev, line, next, ref zip) || this.isUSZIPCode(prev, line, next, ref zip) || this.isZIPCanadaCode(prev, line, next, ref zip) || this.isZIPAustraliCode(prev, line, next, ref zip))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Like isCountryZIP, but Australia is judged from the line alone, so no state is needed in
        /// prev.
        /// </summary>
        internal bool hasCountryZIP(string prev, string line, string next, ref String zip)
        {
            if (this.isIndiaZIPCode(prev, line, next, ref zip) || this.isUKZIPCode(prev, line, next, ref zip) || this.isUSZIPCode(prev, line, next, ref zip) || this.isZIPCanadaCode(prev, line, next, ref zip) || this.hasZIPAustraliCode(line))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A ZIP+4 anywhere, or a space and five digits at the very end. "Springfield IL 62704"
        /// passes, while "62704" alone does not because the space is required.
        /// </summary>
        internal bool isUSZIPCode(string prev, string line, string next, ref String zip)
        {
            //EG: 53711-7701
            String src = @"((\d{5})-(\d{4}))";
            Regex rgx = new Regex(src);
            if (rgx.Match(line).Success)
            {
                return true;
            }
            else
            {
                src = @" \d\d\d\d\d$";
                rgx = new Regex(src);
                if (rgx.Match(line).Success)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Tries a spaced "ddd ddd" at the end of the whole address first. Otherwise it looks at
        /// comma segments that end in six digits and mention neither "Tel" nor "Fax", and the last
        /// such segment wins. It returns an empty string when nothing fits.
        /// </summary>
        internal String getIndiaZIPCode(String line)
        {
            char[] delimiter = new char[] { ',' };
            String[] wds = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            String src = @"(\b\d\d\d \d\d\d$)";
            Regex rgx = new Regex(src);
            String zip="";
            if (rgx.Match(line).Success)
            {
                Match matches = rgx.Matches(line)[0];
                 zip = matches.Value;
            }
            else
            {
                src = @"(\b\d\d\d\d\d\d$)";
                rgx = new Regex(src);
                for (int i = 0; i < wds.Length; i++)
                {
                    String temp = wds[i];
                    if (temp.IndexOf("Tel") == -1 &&
                        temp.IndexOf("Fax") == -1)
                    {
                        if (rgx.Match(temp).Success)
                        {
                            Match matches = rgx.Matches(temp)[0];
                            zip = matches.Value;
                        }
                    }

                }
            }
            return zip;
        }

        /// <summary>
        /// True for "ddd ddd" at the end, " dddddd," anywhere, or six digits at the end.
        /// </summary>
        internal bool isIndiaZIPCode(string prev, string line, string next, ref String zip)
        {
            //EG: 500052
            String src = @"(\b\d\d\d \d\d\d$)";
            Regex rgx = new Regex(src);
            if (rgx.Match(line).Success)
            {
                return true;
            }
            else
            {
                src = @" \d\d\d\d\d\d,";
                rgx = new Regex(src);
                if (rgx.Match(line).Success)
                {
                    return true;
                }
                else
                {
                    src = @"(\b\d\d\d\d\d\d$)";
                    rgx = new Regex(src);
                    if (rgx.Match(line).Success)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Joins prev and line, then tries six outward/inward shapes in order, and the first hit
        /// sets zip. Letters must be capitals: "AB1C 2DE" fits the first shape.
        /// </summary>
        internal bool isUKZIPCode(string prev, string line, string next, ref string zip)
        {
            bool retVal = false;
            String ss = "";
            if (!prev.Equals(""))
            {
                ss = prev + " " + line;
            }
            else
                ss = line;
            String src = @"[A-Z][A-Z]\d[A-Z] \d[A-Z][A-Z]";
            Regex rgx = new Regex(src);
            if (rgx.Match(ss).Success)
            {
                zip = rgx.Match(ss).Value;
                retVal = true;
            }

            if (!retVal)
            {
                src = @"[A-Z][A-Z]\d\d \d[A-Z][A-Z]";
                rgx = new Regex(src);
                if (rgx.Match(ss).Success)
                {
                    zip = rgx.Match(ss).Value;
                    retVal = true;
                }
            }

            if (!retVal)
            {
                src = @"[A-Z]\d\d \d[A-Z][A-Z]";
                rgx = new Regex(src);
                if (rgx.Match(ss).Success)
                {
                    zip = rgx.Match(ss).Value;
                    retVal = true;
                }
            }

            if (!retVal)
            {
                src = @"[A-Z]\d[A-Z] \d[A-Z][A-Z]";
                rgx = new Regex(src);
                if (rgx.Match(ss).Success)
                {
                    zip = rgx.Match(ss).Value;
                    retVal = true;
                }
            }

            if (!retVal)
            {
                src = @"[A-Z][A-Z]\d \d[A-Z][A-Z]";
                rgx = new Regex(src);
                if (rgx.Match(ss).Success)
                {
                    zip = rgx.Match(ss).Value;
                    retVal = true;
                }
            }


            if (!retVal)
            {
                src = @"[A-Z]\d \d[A-Z][A-Z]";
                rgx = new Regex(src);
                if (rgx.Match(ss).Success)
                {
                    zip = rgx.Match(ss).Value;
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same six shapes as isUKZIPCode, but each must start at a word boundary and end the
        /// string. Returns the code or an empty string.
        /// </summary>
        internal string getUKZipSL(string single)
        {
            string zip = "";
            bool retVal = false;
            String src = @"\b[A-Z][A-Z]\d[A-Z] \d[A-Z][A-Z]$";
            Regex rgx = new Regex(src);
            if (rgx.Match(single).Success)
            {
                zip = rgx.Match(single).Value;
                retVal = true;
            }

            if (!retVal)
            {
                src = @"\b[A-Z][A-Z]\d\d \d[A-Z][A-Z]$";
                rgx = new Regex(src);
                if (rgx.Match(single).Success)
                {
                    zip = rgx.Match(single).Value;
                    retVal = true;
                }
            }

            if (!retVal)
            {
                src = @"\b[A-Z]\d\d \d[A-Z][A-Z]$";
                rgx = new Regex(src);
                if (rgx.Match(single).Success)
                {
                    zip = rgx.Match(single).Value;
                    retVal = true;
                }
            }

            if (!retVal)
            {
                src = @"\b[A-Z]\d[A-Z] \d[A-Z][A-Z]$";
                rgx = new Regex(src);
                if (rgx.Match(single).Success)
                {
                    zip = rgx.Match(single).Value;
                    retVal = true;
                }
            }

            if (!retVal)
            {
                src = @"\b[A-Z][A-Z]\d \d[A-Z][A-Z]$";
                rgx = new Regex(src);
                if (rgx.Match(single).Success)
                {
                    zip = rgx.Match(single).Value;
                    retVal = true;
                }
            }


            if (!retVal)
            {
                src = @"\b[A-Z]\d \d[A-Z][A-Z]$";
                rgx = new Regex(src);
                if (rgx.Match(single).Success)
                {
                    zip = rgx.Match(single).Value;
                    retVal = true;
                }
            }
            return zip;
        }

        /// <summary>
        /// Returns at the first comma segment ending in a UK code. state is never written.
        /// </summary>
        internal bool getUKZip(string address, ref string state, ref string zip)
        {
            char[] delimiter = new char[] { ',' };
            String[] wds = address.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
            foreach (String wd in wds)
            {
                String single = wd.Trim();
                zip = getUKZipSL(single);
                if (!zip.Equals(""))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Letter-digit-letter, a space, then digit, 1-9 or letter, digit, found anywhere in line.
        /// </summary>
        internal bool isZIPCanadaCode(string prev, string line, string next, ref String zip)
        {
            String src = @"([A-Z]{1}\d[A-Z]{1}) (\d[1-9A-Z]{1}\d)";
            Regex rgx = new Regex(src);
            if (rgx.Match(line).Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// prev must be exactly one of the upper-case Australian state abbreviations, and then any
        /// four digits in line are enough.
        /// </summary>
        internal bool isZIPAustraliCode(string prev, string line, string next, ref String zip)
        {
            if (!prev.Equals("ACT") && !prev.Equals("NSW") && !prev.Equals("NT") && !prev.Equals("QLD") 
                && !prev.Equals("SA") && !prev.Equals("TAS") && !prev.Equals("VIC") && !prev.Equals("WA")
                && !prev.Equals("JBT"))
                return false;
            String src = @"\d\d\d\d";
            Regex rgx = new Regex(src);
            if (rgx.Match(line).Success)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Dots are removed, then a state abbreviation in any case must appear as a whole word,
        /// with four digits anywhere in the line. Example: "Carlton VIC 3053" returns true.
        /// </summary>
        internal bool hasZIPAustraliCode(string line)
        {
            char[] delimiter = new char[1];
            delimiter[0] = ' ';
            line = line.Replace(".", "");
            String[] words = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

            String src = @"\d\d\d\d";
            Regex rgx = new Regex(src);
            bool hasState = false;
            bool hasZIP = false;
            for (int i = 0; i < words.Length; i++)
            {
                String single = words[i].Trim();
                if (single.Equals("ACT", StringComparison.CurrentCultureIgnoreCase) ||
                    single.Equals("NSW", StringComparison.CurrentCultureIgnoreCase) || single.Equals("NT", StringComparison.CurrentCultureIgnoreCase) || 
                    single.Equals("QLD", StringComparison.CurrentCultureIgnoreCase) || single.Equals("SA", StringComparison.CurrentCultureIgnoreCase) || 
                    single.Equals("TAS", StringComparison.CurrentCultureIgnoreCase) || single.Equals("VIC", StringComparison.CurrentCultureIgnoreCase) || 
                    single.Equals("WA", StringComparison.CurrentCultureIgnoreCase) || single.Equals("JBT", StringComparison.CurrentCultureIgnoreCase))
                {
                    hasState = true;
                }
                if (rgx.Match(line).Success)
                {
                    hasZIP = true;
                }
            }

            if (hasState)
            {
                if (hasZIP)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans words left to right and remembers the last state abbreviation seen. Each word
        /// containing four digits sets state to that remembered value, which may still be empty. It
        /// sets zip only once a state has been seen. Example: "Carlton VIC 3053" gives state "VIC"
        /// and zip "3053".
        /// </summary>
        internal void getAustraliaState(string line, ref string state, ref string zip)
        {
            char[] delimiter = new char[1];
            delimiter[0] = ' ';
            line = line.Replace(".", "");
            String foundState = "";

            String[] words = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                String src = @"\d\d\d\d";
            Regex rgx = new Regex(src);
            bool hasState = false;
            
            for (int i = 0; i < words.Length; i++)
            {
                String single = words[i].Trim();
                if (single.Equals("ACT", StringComparison.CurrentCultureIgnoreCase) ||
                    single.Equals("NSW", StringComparison.CurrentCultureIgnoreCase) || single.Equals("NT", StringComparison.CurrentCultureIgnoreCase) || 
                    single.Equals("QLD", StringComparison.CurrentCultureIgnoreCase) || single.Equals("SA", StringComparison.CurrentCultureIgnoreCase) || 
                    single.Equals("TAS", StringComparison.CurrentCultureIgnoreCase) || single.Equals("VIC", StringComparison.CurrentCultureIgnoreCase) || 
                    single.Equals("WA", StringComparison.CurrentCultureIgnoreCase) || single.Equals("JBT", StringComparison.CurrentCultureIgnoreCase))
                {
                    foundState = single;
                    hasState = true;
                }
                if (rgx.Match(single).Success)
                {
                    if (hasState)
                        zip = rgx.Match(single).Value;
                    state = foundState;
                }
            }
        }

        internal void getCanadaZip(string line, ref string state, ref string zip)
        {
            char[] delimiter = new char[]{' '};
            line = line.Replace(".", "");
            String[] words = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);

            // zip is set only when the whole line ends with a letter-digit-letter space
            // digit-letter-digit code such as "A1B 2C3".
            String src = @"\b[A-Z]\d[A-Z] \d[A-Z]\d$";
            Regex rgx = new Regex(src);
            if (rgx.Match(line).Success)
            {
                Match mth = rgx.Matches(line)[0];
                zip = mth.Groups[0].Value;
                
            }
            // The first word that exactly matches one of these province abbreviations, in the case
            // written here, becomes state.
            ObvitecHashSet ht = new ObvitecHashSet();
            ht.Add("Ont");
            ht.Add("ON");
            ht.Add("Que");
            ht.Add("QC");
            ht.Add("AB");
            ht.Add("MB");
            ht.Add("NS");
            ht.Add("NB");
            ht.Add("BC");
            ht.Add("PE");
            ht.Add("SK");
            ht.Add("NL");
            for (int i = 0; i < words.Length; i++)
            {
                String single = words[i].Trim();
                if (ht.Contains(single))
                {
                    state = single;
                    break;
                }
            }
        }
	}
}
