/*
 * Describes one address word by boolean features and compares two such descriptions. getFeatures
 * sets each flag from the word's characters and from the ContactRule lists of unit and street
 * abbreviations, directions, cities, states and countries. It uses the neighbouring words to catch
 * two-word cities and postal codes split by a space, and it returns the same object. FeaturesMatch
 * then requires the flags of a pattern word and a candidate word to agree, with looser rules for
 * postal codes and for city versus state.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace brilaTro
{
	internal class IntwordFeatures
	{
		internal bool isAlpha,StartsCap, isNumericPlus,NextIsUnitAbs,NextIsComma,NextIsCity;
		internal bool isUnitAbs,isStreetAbs,directions,isCity,isState,isCountry;
		internal bool isZIP;
		internal string regexPattern="";
		internal string wd="";
		
		internal IntwordFeatures(string word)
		{
			wd=word;
		}
		
		internal IntwordFeatures()
		{}
		
		internal bool FeaturesMatch(IntwordFeatures wdf, ContactRule ut)
		{
			// For a postal-code pattern word, letters and capitals are not compared, so codes of
			// digits only and codes that mix letters with digits can match.
			if (!isZIP)
			{
				if ((isAlpha && !wdf.isAlpha) || (!isAlpha && wdf.isAlpha))
					return false;
			}
			
			if ((isNumericPlus && !wdf.isNumericPlus) || (!isNumericPlus && wdf.isNumericPlus))
				return false;
			
			if (!isZIP)
			{
				if ((StartsCap && !wdf.StartsCap) || (!StartsCap && wdf.StartsCap))
					return false;
			}
			
			if ((isStreetAbs && !wdf.isStreetAbs) || (!isStreetAbs && wdf.isStreetAbs))
				return false;
			
			if ((isUnitAbs && !wdf.isUnitAbs) || (!isUnitAbs && wdf.isUnitAbs))
				return false;
			
			if ((directions && !wdf.directions) || (!directions && wdf.directions))
				return false;
			
			// A pattern city needs a candidate city, and a pattern non-city rejects a candidate
			// city unless it is also a state. A pattern state accepts a state or a city, and a
			// pattern non-state rejects any state. Example: a pattern word in both lists passes
			// both tests against a candidate that is only a city.
			if (((isCity) && (!wdf.isCity)) || ((!isCity) && (wdf.isCity) && (!wdf.isState)))
				return false;
			
			if (((isState) && (!wdf.isState) && (!wdf.isCity)) || ((!isState) && (wdf.isState)))
				return false;
			
			if (((isCountry) && (!wdf.isCountry)) || ((!isCountry) && (wdf.isCountry)))
				return false;
			
			if (((isZIP) && (!wdf.isZIP)) || ((!isZIP) && (wdf.isZIP)))
				return false;
			
			return true;
		}
		
		/// <summary>
		/// Applies the same tests, in the same order, as the two-argument overload.
		/// </summary>
		internal bool FeaturesMatch(IntwordFeatures wdf, ContactRule ut, postalAddress po)
		{
			if (!isZIP)
			{
				if ((isAlpha && !wdf.isAlpha) || (!isAlpha && wdf.isAlpha))
					return false;
			}
			
			if ((isNumericPlus && !wdf.isNumericPlus) || (!isNumericPlus && wdf.isNumericPlus))
				return false;
			
			if (!isZIP)
			{
				if ((StartsCap && !wdf.StartsCap) || (!StartsCap && wdf.StartsCap))
					return false;
			}
			
			if ((isStreetAbs && !wdf.isStreetAbs) || (!isStreetAbs && wdf.isStreetAbs))
				return false;
			
			if ((isUnitAbs && !wdf.isUnitAbs) || (!isUnitAbs && wdf.isUnitAbs))
				return false;
			
			if ((directions && !wdf.directions) || (!directions && wdf.directions))
				return false;
			
			if (((isCity) && (!wdf.isCity)) || ((!isCity) && (wdf.isCity) && (!wdf.isState)))
				return false;
			
			if (((isState) && (!wdf.isState) && (!wdf.isCity)) || ((!isState) && (wdf.isState)))
				return false;
			
			if (((isCountry) && (!wdf.isCountry)) || ((!isCountry) && (wdf.isCountry)))
				return false;
			
			if (((isZIP) && (!wdf.isZIP)) || ((!isZIP) && (wdf.isZIP)))
				return false;

			return true;
		}
		
		internal IntwordFeatures getFeatures(string wdp,string wd,string wd1,string wd2, ref string zip, ContactRule ut)
		{
			// These regex tests are not anchored, so each flag holds when the pattern occurs
			// anywhere in the word: 'mcKay' sets StartsCap, and 'A-1' sets both isAlpha and
			// isNumericPlus.
			Regex reg=new Regex("[a-zA-Z]+");
			if (reg.IsMatch(wd))
				isAlpha=true;
			else
				isAlpha=false;
			
			reg=new Regex(@"[A-Z]\w*");
			if (reg.IsMatch(wd))
				StartsCap=true;
			else
				StartsCap=false;
			
			reg=new Regex(@"[0-9,-]+");
			if (reg.IsMatch(wd))
				isNumericPlus=true;
			else
				isNumericPlus=false;
			
			// Each list flag depends only on whether the ContactRule list contains wd itself.
			if (ut.unitAbs.contains(wd))
				isUnitAbs=true;
			else
				isUnitAbs=false;
			
			if (ut.streetAbs.contains(wd))
				isStreetAbs=true;
			else
				isStreetAbs=false;
			
			if (ut.directions.contains(wd))
				directions=true;
			else
				directions=false;
			
			if (ut.cities.contains(wd))
				isCity=true;
			else
				isCity=false;
			
			if (ut.states.contains(wd))
				isState=true;
			else
				isState=false;
			
			if (ut.countries.contains(wd))
				isCountry=true;
			else
				isCountry=false;
						
			// zip is passed on by reference to isCountryZIP, so the caller's variable is what that
			// check works with.
			if (isZipFeature(wdp,wd,wd1,wd2,ref zip,ut))
				isZIP=true;
			else
				isZIP=false;
			
			// Returning this lets a caller build and read the object in one expression.
			return this;
		}
		
		
		/// <summary>
		/// Same as the overload above, except that a city may also be found by joining wd with a
		/// neighbour; the zip used for the postal-code check stays local.
		/// </summary>
		internal IntwordFeatures getFeatures(string wdp,string wd,string wd1,string wd2, ContactRule ut)
		{
			Regex reg=new Regex("[a-zA-Z]+");
			if (reg.IsMatch(wd))
				isAlpha=true;
			else
				isAlpha=false;
			
			reg=new Regex(@"[A-Z]\w*");
			if (reg.IsMatch(wd))
				StartsCap=true;
			else
				StartsCap=false;
			
			reg=new Regex(@"[0-9,-]+");
			if (reg.IsMatch(wd))
				isNumericPlus=true;
			else
				isNumericPlus=false;
			
			if (ut.unitAbs.contains(wd))
				isUnitAbs=true;
			else
				isUnitAbs=false;
			
			if (ut.streetAbs.contains(wd))
				isStreetAbs=true;
			else
				isStreetAbs=false;
			
			if (ut.directions.contains(wd))
				directions=true;
			else
				directions=false;
			
			// Only one join is tried. When wdp is non-empty and not a comma, 'wdp wd' is
			// looked up and 'wd wd1' never is. Example: wdp 'New' and wd 'York' look up 'New
			// York'.
			if (ut.cities.contains(wd))
				isCity=true;
			else
				if ((!wdp.Equals("")) && (!wdp.Equals(",")))
			{
				string cityWd=wdp+" "+wd;
				if (ut.cities.contains(cityWd))
					isCity=true;
			}
			else if ((!wd1.Equals("")) && (!wd1.Equals(",")))
			{
				string cityWD=wd+" "+wd1;
				if (ut.cities.contains(cityWD))
					isCity=true;
			}
			else
			{
				isCity=false;
			}
			
			if (ut.states.contains(wd))
				isState=true;
			else
				isState=false;
			
			if (ut.countries.contains(wd))
				isCountry=true;
			else
				isCountry=false;
			
			string zip="";
			if (isZipFeature(wdp,wd,wd1,wd2,ref zip,ut))
				isZIP=true;
			else
				isZIP=false;
			
			return this;
		}

		internal bool isZipFeature(string wdp, string wd, string wd1, string wd2, ref string zip, ContactRule ut)
		{
			// The word with its neighbours is offered first; failing that, a code split by one
			// space is tried whole, first as 'wdp wd', then as 'wd wd1'.
			if (ut.isCountryZIP(wdp, wd,wd1,ref zip))
			{
				return true;
			}
			else
			{
				// Both neighbours must be non-empty before either join is tried, so a word at the
				// start or end of the text is only tested alone.
				if (wd1.Equals(""))
					return false;
				string join2=wdp+" "+wd;
				if (wdp.Equals(""))
					return false;
				if (ut.isCountryZIP(wdp,join2,wd1,ref zip))
				{
					return true;
				}
				join2=wd+" "+wd1;
				if (ut.isCountryZIP(wdp,join2,wd2,ref zip))
				{
					return true;
				}
			}
			return false;
		}
		
		internal void showPattern(StreamWriter fo)
		{
			// Writes six of the flags to fo, one per line.
			fo.WriteLine("directions:"+Convert.ToString(directions));
			fo.WriteLine("isStreetAbs:"+Convert.ToString(isStreetAbs));
			fo.WriteLine("isUnitAbs:"+Convert.ToString(isUnitAbs));
			fo.WriteLine("isNumericPlus:"+Convert.ToString(isNumericPlus));
			fo.WriteLine("isAlpha:"+Convert.ToString(isAlpha));
			fo.WriteLine("StartsCap:"+Convert.ToString(StartsCap));
		}
		
		internal bool wordFeaturesMatch(string wordA, string wordB)
		{
			return false;
		}
	}
}
