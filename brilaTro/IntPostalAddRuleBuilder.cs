/*
 * Groups sample postal addresses into rules by greedy clustering. buildRules reads one sample per
 * line, then repeatedly takes the first remaining sample as a base, builds an IntPostalAddPattern
 * from it, and removes every later sample that pattern matches. writeRules prints each base with
 * the samples it absorbed. postalAddRules and RuleExamples are filled together, so entry i in each
 * belongs to the same rule.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace brilaTro
{
	internal class IntPostalAddRuleBuilder
	{
		private List<IntPostalAddPattern> postalAddRules;
		private List<string> examples;
		private ContactRule ut;
		private List<string> RuleExamples;
		private StreamWriter fo;

		public IntPostalAddRuleBuilder(ContactRule ut)
		{
			postalAddRules = new List<IntPostalAddPattern>();
			examples = new List<string>();
			RuleExamples = new List<string>();
			this.ut = ut;
			string apdata;

			apdata = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			apdata += "\\obvitecSmart\\SmartMove\\";
			// The log file is overwritten on each construction, and the constructor throws if the
			// obvitecSmart\SmartMove folder under the roaming application data folder is absent.
			// Matching errors are logged here.
			fo = new StreamWriter(apdata + "error_log.txt");
						fo.AutoFlush = true;
		}

		private bool exampleMatchesPattern(string example, IntPostalAddPattern pattern)
		{
			postalAddress po = new postalAddress();
			List<string> tokenizedExample = new List<string>();
			string exampleTokenized = "";
			try
			{
				// The tokens left in the list are joined with commas, so "12 MG Road" and "Pune"
				// become "12 MG Road,Pune", the form the pattern matches against.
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

				if (pattern.matchesExample(exampleTokenized, ut, ref po))
				{
					return true;
				}
				return false;
			}
			catch (Exception e)
			{
				fo.WriteLine();
				fo.WriteLine();
				fo.WriteLine(e.Message);
				fo.WriteLine(e.StackTrace);
				fo.WriteLine();
				fo.WriteLine();
				return false;
			}
		}

		private IntPostalAddPattern generalize(ref IntPostalAddPattern rawPattern)
		{
			return rawPattern;
		}

		private void buildRules(ContactRule ut)
		{
			string baseExample = "";
			IntPostalAddPattern rawPattern = null;
			int i = 0;
			string ruleExample = "";
			try
			{
				while (examples.Count != 0)
				{
					i = 0;
					ruleExample = "";
					baseExample = examples[0];
					rawPattern = new IntPostalAddPattern(baseExample, ut);
					rawPattern = generalize(ref rawPattern);
					postalAddRules.Add(rawPattern);
					ruleExample = ruleExample + baseExample + "\r\n";
					examples.RemoveAt(0);
					int cumCount = 0;
					// i moves only on a mismatch or an empty line; after a removal, the next
					// sample slides into slot i. Empty lines stay in the list, and each one later
					// becomes the base of a rule of its own.
					while (examples.Count != 0 && i < examples.Count)
					{
						string currentExample = examples[i];
						if (currentExample.Equals(""))
						{
							i++;
							if (i != examples.Count)
							{
								continue;
							}
							else
							{
								break;
							}
						}
						if (exampleMatchesPattern(currentExample, rawPattern))
						{
							examples.RemoveAt(i);
							Console.Write("..");
							ruleExample = ruleExample + currentExample + "\r\n";
							cumCount++;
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
				Console.WriteLine(i + ")  " + examples.Count + "   ex=" + baseExample + "-pa=" + rawPattern);
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
		}

		public void buildRules(string inFile, string outFile, bool crisp)
		{
			string eg = "";
			try
			{
				StreamReader fi = new StreamReader(inFile);
				while ((eg = fi.ReadLine()) != null)
				{
					Regex re = new Regex("\\s+");
					eg = re.Replace(eg, " ");
					eg = eg.Trim();
					examples.Add(eg);
				}

		

				fi.Close();
				buildRules(ut);
				writeRules(outFile, crisp);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
		}

		private void writeRules(string outFile, bool crisp)
		{
			try
			{
				StreamWriter fo = new StreamWriter(outFile);
				fo.AutoFlush = true;
				if (!crisp)
				{
					// Without crisp, the output has a total, each base with its sample count and
					// samples, and a closing count of one-sample rules. With crisp, only the bases
					// are written, one per line.
					fo.WriteLine("Total number of rules = " + postalAddRules.Count);
				}
				if (!crisp)
				{
					fo.WriteLine();
				}

				string[] lineSplit = {"\r\n"};
				int singleCountRules = 0;
				for (int i = 0; i < postalAddRules.Count; i++)
				{
					IntPostalAddPattern pattern = postalAddRules[i];
					string ruleExamples = RuleExamples[i];
					string[] ex = ruleExamples.Split(lineSplit, StringSplitOptions.RemoveEmptyEntries);
					// The count includes the base itself, so a base that absorbed two samples
					// reports 3, and a lone base adds to singleCountRules.
					int count = ex.Length;
					if (count == 1)
					{
						singleCountRules++;
					}
					if (!crisp)
					{
						fo.WriteLine(pattern.baseExample + "    examples count =" + Convert.ToString(count));
					}
					else
					{
						fo.WriteLine(pattern.baseExample);
					}
					if (!crisp)
					{
						fo.WriteLine(ruleExamples);
					}
					if (!crisp)
					{
						fo.WriteLine();
					}
					if (!crisp)
					{
						fo.WriteLine();
					}
				}
				if (!crisp)
				{
					fo.WriteLine("   number of rules with ct=1  = " + Convert.ToString(singleCountRules));
				}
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
