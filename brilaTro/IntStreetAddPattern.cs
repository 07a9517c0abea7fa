/*
 * Holds one learned street-address example as a list of per-word feature records and tests new
 * address text against it. The constructor splits the example on spaces, drops a period that
 * follows a word character, and stores one wordFeatures per word in wdfs. Every match method reads
 * wdfs by position. The matchesExample variants compare the words before the first comma, index by
 * index. The Mod variants first cut the text just before the first recognised city via
 * getUptoCity. On success the ref variants fill po.AddressLine with the street words and set bal
 * to the text that follows them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Diagnostics;

namespace brilaTro
{
	internal class IntStreetAddPattern
	{
		/// <summary>
		/// One feature record per space-separated word of baseExample, in order; the match methods
		/// compare input word N with wdfs[N].
		/// </summary>
		internal List<wordFeatures> wdfs;
		internal string baseExample="";
		
		internal IntStreetAddPattern(string baseExample, ContactRule ut)
		{
			wdfs=new List<wordFeatures>();
			this.baseExample=baseExample;
			
			char[] splitArr;
			splitArr=new char[1];
			splitArr[0]=' ';
			
			foreach (string split in baseExample.Split(splitArr,StringSplitOptions.RemoveEmptyEntries))
			{
				string wd=split;
				// The pattern \b\. removes a period directly after a word character, so 'St.' and
				// 'St' yield the same word, while the period in '.5' is kept.
				var reg=new Regex(@"\b\.");
				if (reg.IsMatch(wd))
				{
					wd=reg.Replace(wd,"");
				}
				wordFeatures wdf=new wordFeatures(wd);
				wdfs.Add(wdf.getFeatures(wd,ut));
			}
		}

		/// <summary>
		/// Returns false only when the very first word fails to match the pattern; any later
		/// mismatch just ends the scan and still returns true.
		/// </summary>
		internal bool matchesExample(string example, ContactRule ut)
		{
			wordFeatures wdfFeatures=new wordFeatures();
			bool retVal=true;
			int i=0;
			char[] splitArr, splitArr1;
			splitArr=new char[1];
			splitArr[0]=',';
			splitArr1=new char[1];
			splitArr1[0]=' ';
			
			string [] fields=example.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);
			// Only the text before the first comma is compared; an empty or all-comma example
			// leaves fields empty, and fields[0] throws here, outside the try blocks.
			string[] components=fields[0].Split(splitArr1,StringSplitOptions.RemoveEmptyEntries);
			int fIdx;
			for (fIdx=0;fIdx<components.Length;fIdx++)
			{
				string wd=components[fIdx];
				var reg=new Regex(@"\b\.");
				if (reg.IsMatch(wd))
				{
					wd=reg.Replace(wd,"");
				}
				wordFeatures wdf=wdfFeatures.getFeatures(wd,ut);
				try
				{
					// Words beyond the pattern length are accepted without a test. A mismatch at
					// word 0 makes the result false; a later one stops the scan with i at the last
					// matching word. Example: with a three-word pattern and a mismatch at the
					// third word, i becomes 1 and the result is true.
					if ((fIdx<wdfs.Count) && !(wdfs[fIdx].FeaturesMatch(wdf,ut)))
					{
						if (fIdx==0)
							retVal=false;
						i=fIdx-1;
						break;
					}
					else
						if (fIdx<wdfs.Count)
							i=fIdx;
				}
				catch(Exception e)
				{
					// Errors are only logged to the console, and the scan goes on with the next
					// word.
					Console.WriteLine(e.Message);
					Console.WriteLine(e.StackTrace);
				}
			}
			try
			{
				if (i!=-1)
				{
					string lastWord=(components[i]);
					int idx=example.IndexOf(lastWord);
					int len=lastWord.Length;
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
			
			return retVal;
		}

		/// <summary>
		/// Runs the same scan as the overload above, then hands the matched leading words to po and
		/// the text after them to bal.
		/// </summary>
		internal bool matchesExample(string example,ref string bal, ContactRule ut,ref postalAddress po)
		{
			wordFeatures wdfFeatures=new wordFeatures();
			bool retVal=true;
			int i=0;
			char[] splitArr, splitArr1;
			splitArr=new char[1];
			splitArr[0]=',';
			splitArr1=new char[1];
			splitArr1[0]=' ';
			
			string [] fields=example.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);
			string[] components=fields[0].Split(splitArr1,StringSplitOptions.RemoveEmptyEntries);
			int fIdx;
			for (fIdx=0;fIdx<components.Length;fIdx++)
			{
				string wd=components[fIdx];
				var reg=new Regex(@"\b\.");
				if (reg.IsMatch(wd))
					wd=reg.Replace(wd,"");
				
				wordFeatures wdf=null;
				wdf=wdfFeatures.getFeatures(wd,ut);
				try
				{
					if ((fIdx<wdfs.Count) && !(wdfs[fIdx].FeaturesMatch(wdf,ut)))
					{
						if (fIdx==0)
							retVal=false;
						i=fIdx-1;
						break;
					}
					else
						if (fIdx<wdfs.Count)
							i=fIdx;
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
					Console.WriteLine(e.StackTrace);
				}
			}
			try
			{
				if (i!=-1)
				{
					// Appends rather than replaces, so earlier AddressLine text stays; each word
					// is added with its periods and a trailing space.
					for (int pIdx=0;pIdx<=i;pIdx++)
						po.AddressLine+=(components[pIdx]+ " ");
					// Example: for '12 Main St, Springfield' with all three words matching, idx is
					// 10 and bal is ', Springfield'.
					int idx=afterWords(example,components,i);
					
					// When the matched words run to the end of the text, bal keeps whatever the
					// caller passed in.
					if (idx<example.Length)
					{
						bal=example.Substring(idx,example.Length-idx);
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
			
			return retVal;
		}

		/// <summary>
		/// The index just after components[0] to components[last] in example, each word looked for
		/// after the one before it, so a word that also occurs earlier in the text is not taken
		/// there.
		/// </summary>
		private static int afterWords(string example, string[] components, int last)
		{
			int idx=0;
			for (int pIdx=0;pIdx<=last;pIdx++)
				idx=example.IndexOf(components[pIdx],idx)+components[pIdx].Length;
			return idx;
		}
		
		// get up to city match. if no city match then return empty.
		internal string getUptoCity(string line, ContactRule ut)
		{
			// Spacing each hyphen makes it a token of its own; the last step turns ' - ' back into
			// '-'.
			line=line.Replace("-"," - ");
			char[] splitArr=new char[1];
			splitArr[0]=' ';
			// Split without RemoveEmptyEntries, so doubled spaces leave empty tokens in the
			// windows.
			string[] tokens=line.Split(splitArr);
			// Names are looked up padded with spaces, so only whole words match; an index in the
			// padded line is the same place in line.
			string spacedLine=" "+line+" ";
			string earlierPart="";
			
			bool cityFound=false;
			
			int currIndex=0;
			string cityStr="";
			bool limitFound=false;
			int prevIdx=0;
			
			// Windows of four, then three, two and one tokens are looked up in ut.cities, longer
			// names first, so a multi-word city is cut before its first word rather than inside
			// it.
			if (tokens.Length>=3)
			{
				for (int i=3;i<tokens.Length;i++)
				{
					cityStr=tokens[i-3];
					cityStr+=" ";
					cityStr+=(tokens[i-2]);
					cityStr+=" ";
					cityStr+=(tokens[i-1]);
					cityStr+=" ";
					cityStr+=tokens[i];
					string chk=cityStr;
					int chkLen=chk.Length;
					if (ut.cities.contains(cityStr))
					{
						// prevIdx moves past each hit, so a repeated name is located at its next
						// occurrence and not the first.
						currIndex=spacedLine.IndexOf(" "+cityStr+" ",prevIdx);
						prevIdx=currIndex+1;
						if (i+1<tokens.Length)
						{
							// A city name followed by a street abbreviation is taken as part of a
							// street name and skipped.
							if (ut.streetAbs.contains(tokens[i+1]))
								limitFound=true;
						}
						
						// A city at position 0 has nothing before it, so it is skipped too; the
						// result is the line up to the city, without it. Example: for '12 Main St
						// Springfield IL', with only 'Springfield' in cities and 'IL' not a street
						// abbreviation, the one-word pass finds it at 11 and returns '12 Main St
						// '.
						if ((currIndex!=0) && (!limitFound))
						{
							earlierPart=line.Substring(0,currIndex);
							cityFound=true;
							break;
						}
						else
						{
							if (limitFound)
								limitFound=false;
						}
					}
				}
			}
			
			if (tokens.Length>=2 && !cityFound)
			{
				prevIdx=0;
				for (int i=2;i<tokens.Length;i++)
				{
					cityStr=tokens[i-2];
					cityStr+=" ";
					cityStr+=(tokens[i-1]);
					cityStr+=" ";
					cityStr+=tokens[i];
					string chk=cityStr;
					int chkLen=chk.Length;
					if (ut.cities.contains(cityStr))
					{
						currIndex=spacedLine.IndexOf(" "+cityStr+" ",prevIdx);
						prevIdx=currIndex+1;
						if (i+1<tokens.Length)
						{
							if (ut.streetAbs.contains(tokens[i+1]))
								limitFound=true;
						}
						
						if ((currIndex!=0) && (!limitFound))
						{
							earlierPart=line.Substring(0,currIndex);
							cityFound=true;
							break;
						}
						else
						{
							if (limitFound)
								limitFound=false;
						}
					}
				}
			}
			
			if (tokens.Length>=1)
			{
				if (!cityFound)
				{
					currIndex=0;
					prevIdx=0;
					limitFound=false;
					for (int i=1;i<tokens.Length;i++)
					{
						cityStr=tokens[i-1];
						cityStr+=" ";
						cityStr+=(tokens[i]);
						string chk=cityStr;
						int chkLen=chk.Length;
						if (ut.cities.contains(cityStr))
						{
							currIndex=spacedLine.IndexOf(" "+cityStr+" ",prevIdx);
							prevIdx=currIndex+1;
							if (i+1<tokens.Length)
							{
								if (ut.streetAbs.contains(tokens[i+1]))
									limitFound=true;
							}
							
							if ((currIndex!=0) && (!limitFound))
							{
								earlierPart=line.Substring(0,currIndex);
								cityFound=true;
								break;
							}
							else
							{
								if (limitFound)
									limitFound=false;
							}
						}
					}
				}
			}
			
			// one worded cities
			if (!cityFound)
			{
				currIndex=0;
				prevIdx=0;
				limitFound=false;
				for (int i=0;i<tokens.Length;i++)
				{
					string chk=tokens[i];
					int chkLen=chk.Length;
					if (ut.cities.contains(tokens[i]))
					{
						currIndex=spacedLine.IndexOf(" "+tokens[i]+" ",prevIdx);
						prevIdx=currIndex+1;
						if (i+1<tokens.Length)
						{
							if (ut.streetAbs.contains(tokens[i+1]))
								limitFound=true;
						}
						
						if ((currIndex!=0) && (!limitFound))
						{
							earlierPart=line.Substring(0,currIndex);
							cityFound=true;
							break;
						}
						else
						{
							if (limitFound)
								limitFound=false;
						}
					}
				}
			}
			
			// The returned prefix keeps its trailing space, and it is empty when no usable city
			// was found.
			earlierPart=earlierPart.Replace(" - ","-");
			return earlierPart;
		}
		
		internal bool matchesExampleMod(string example,ref string bal, ContactRule ut,ref postalAddress po)
		{
			// Commas become separate tokens, all periods go and whitespace runs collapse to one
			// space, so positions in example agree with the tokens getUptoCity sees.
			example=example.Replace(","," , ");
			example=example.Replace(".","");
			Regex reg1=new Regex(@"\s+");
			example=reg1.Replace(example," ");
			
			wordFeatures wdfFeatures=new wordFeatures();
			bool retVal=true;

			char[] splitArr;
			splitArr=new char[1];
			splitArr[0]=' ';
			
			// Without a city there is no end point for the street, so the pattern fails.
			string uptoCity=getUptoCity(example,ut);
			if (uptoCity.Equals(""))
				return false;
			
			string [] components=uptoCity.Split(splitArr,StringSplitOptions.RemoveEmptyEntries);
			List<wordFeatures> wdftoCity = new List<wordFeatures>();

			for (int fIdx=0;fIdx<components.Length;fIdx++)
			{
				string wd=components[fIdx];
				var reg=new Regex(@"\b\.");
				if (reg.IsMatch(wd))
					wd=reg.Replace(wd,"");
				
				wordFeatures wdf=new wordFeatures (wd);
				wdf.getFeatures(wd,ut);
				wdftoCity.Add(wdf);
			}
			try
			{
				// mIdx walks the pattern and pIdx the prefix independently, so entries skipped on
				// one side do not shift the other.
				int mIdx=0;
				int pIdx=0;
				while ((mIdx<wdfs.Count) && (pIdx<components.Length))
				{
					// skip n.p(s)
					while ((mIdx<wdfs.Count) && (wdfs[mIdx].isNPType()))
						mIdx++;
					
					// skip n.p(s)
					if ((mIdx+1 <wdfs.Count) && (wdfs[mIdx].StartsCap) && (wdfs[mIdx+1].StartsCap)
					    && (wdfs[mIdx].isAlpha) && (wdfs[mIdx+1].isAlpha) && (!wdfs[mIdx].isNumericPlus)
					    && (!wdfs[mIdx+1].isNumericPlus) && (!wdfs[mIdx].isUnitAbs) && (!wdfs[mIdx+1].isUnitAbs)
					    && (!wdfs[mIdx].directions) && (!wdfs[mIdx+1].directions) )
						mIdx++;
							
					// Entries for which isNPType holds are passed over on both sides. Before that,
					// when two adjacent pattern words are both capitalised and alphabetic and
					// neither is numeric, a unit or a direction, the first is skipped and only the
					// second is compared with the current prefix word.
					while ((pIdx<wdftoCity.Count) && (wdftoCity[pIdx].isNPType()))
						pIdx++;
					
					// Any mismatch fails the whole pattern; running out of pattern or prefix ends
					// the loop with success.
					if ((mIdx<wdfs.Count) && (pIdx<components.Length) && (!wdfs[mIdx].FeaturesMatch(wdftoCity[pIdx],ut)))
					{
						return false;
					}
					mIdx++;
					pIdx++;
				}
				uptoCity=uptoCity.Trim();
				
				// The cut usually ends with the ' , ' token added by the normalisation, and that
				// comma is dropped here.
				if (uptoCity.EndsWith(","))
					uptoCity=uptoCity.Substring(0,uptoCity.Length-1).Trim();
				
				// Unlike the matchesExample variants, this replaces AddressLine. Example: '12 Main
				// St, Springfield' becomes '12 Main St , Springfield'; the prefix '12 Main St , '
				// trims to '12 Main St', and bal is ' , Springfield'.
				po.AddressLine=uptoCity;
				int idx=example.IndexOf(uptoCity);
				bal=example.Substring(idx+uptoCity.Length,example.Length-idx-uptoCity.Length);
			}
			catch(Exception e)
			{
				// An exception here is only logged, and the method still returns true, with po and
				// bal set only as far as reached.
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
			
			
			return retVal;
		}
		
		/// <summary>
		/// Uses the same normalisation and city cut as matchesExampleMod, but compares prefix words
		/// with the pattern strictly by position, without skipping, and any mismatch returns false.
		/// </summary>
		internal bool matchesExampleModOrig(string example,ref string bal, ContactRule ut,ref postalAddress po)
		{
			example=example.Replace(","," , ");
			example=example.Replace(".","");
			Regex reg1=new Regex(@"\s+");
			example=reg1.Replace(example," ");
			
			wordFeatures wdfFeatures=new wordFeatures();
			bool retVal=true;
			int i=0;
			char[] splitArr;
			splitArr=new char[1];
			splitArr[0]=' ';
			
			string uptoCity=getUptoCity(example,ut);
			if (uptoCity.Equals(""))
				return false;
			
			string [] components=uptoCity.Split(splitArr,StringSplitOptions.RemoveEmptyEntries);

			int fIdx;
			for (fIdx=0;fIdx<components.Length;fIdx++)
			{
				string wd=components[fIdx];
				var reg=new Regex(@"\b\.");
				if (reg.IsMatch(wd))
					wd=reg.Replace(wd,"");
				
				wordFeatures wdf=null;
				wdf=wdfFeatures.getFeatures(wd,ut);
				try
				{
					// Prefix words beyond the pattern length are not tested, and i stays at the
					// last pattern position, so at most that many words reach AddressLine.
					if ((fIdx<wdfs.Count) && !(wdfs[fIdx].FeaturesMatch(wdf,ut)))
					{
						return false;
					}
					else if (fIdx<wdfs.Count)
						i=fIdx;
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
					Console.WriteLine(e.StackTrace);
				}
			}
			try
			{
				if (i!=-1)
				{
					// Appends as matchesExample does, and bal starts after the last kept word in
					// the normalised text.
					for (int pIdx=0;pIdx<=i;pIdx++)
						po.AddressLine+=(components[pIdx]+ " ");
					int idx=afterWords(example,components,i);
					
					if (idx<example.Length)
					{
						bal=example.Substring(idx,example.Length-idx);
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
			
			return retVal;
		}
		
		
		/// <summary>
		/// Follows the same comma split, cut-off, AddressLine and bal steps as the ref overload of
		/// matchesExample.
		/// </summary>
		internal bool matchesExampleSimple(string example,ref string bal, ContactRule ut,ref postalAddress po)
		{
			wordFeatures wdfFeatures=new wordFeatures();
			bool retVal=true;
			int i=0;
			char[] splitArr, splitArr1;
			splitArr=new char[1];
			splitArr[0]=',';
			splitArr1=new char[1];
			splitArr1[0]=' ';
			
			string [] fields=example.Split(splitArr, StringSplitOptions.RemoveEmptyEntries);
			string[] components=fields[0].Split(splitArr1,StringSplitOptions.RemoveEmptyEntries);
			int fIdx;
			for (fIdx=0;fIdx<components.Length;fIdx++)
			{
				string wd=components[fIdx];
				var reg=new Regex(@"\b\.");
				if (reg.IsMatch(wd))
					wd=reg.Replace(wd,"");
				
				wordFeatures wdf=null;
				wdf=wdfFeatures.getFeatures(wd,ut);
				try
				{
					if ((fIdx<wdfs.Count) && !(wdfs[fIdx].FeaturesMatch(wdf,ut)))
					{
						if (fIdx==0)
							retVal=false;
						i=fIdx-1;
						break;
					}
					else
						if (fIdx<wdfs.Count)
							i=fIdx;
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
					Console.WriteLine(e.StackTrace);
				}
			}
			try
			{
				if (i!=-1)
				{
					for (int pIdx=0;pIdx<=i;pIdx++)
						po.AddressLine+=(components[pIdx]+ " ");
					int idx=afterWords(example,components,i);
					
					if (idx<example.Length)
					{
						bal=example.Substring(idx,example.Length-idx);
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine(e.StackTrace);
			}
			
			return retVal;
		}
	}
}
