/*
 * Describes one word by six boolean features and compares two such descriptions. getFeatures sets
 * the features from regular expressions and from the unit, street and direction word lists in
 * ContactRule. FeaturesMatch is the equality test between words, and isNPType picks out
 * capitalised words that belong to none of the listed kinds.
 */
using System;
using System.Text.RegularExpressions;

namespace brilaTro
{
    class wordFeatures
    {
        internal bool isAlpha = false;
        internal bool StartsCap = false;
        internal bool isNumericPlus = false;
        internal bool NextIsUnitAbs = false;
        internal bool NextIsComma = false;
        internal bool NextIsCity = false;
        internal bool isUnitAbs = false;
        internal bool isStreetAbs = false;
        internal bool directions = false;
        internal string regexPattern = "";
        internal string wd = "";

        /// <summary>
        /// Stores the word but computes no features; getFeatures must be called to fill the flags.
        /// </summary>
        internal wordFeatures(string word)
        {
            wd = word;
        }

        internal wordFeatures()
        {
        }

        /// <summary>
        /// Differing booleans mean exactly one of them is true, so each block returns false as soon
        /// as a flag differs. The result is therefore true only when all six flags are equal. The
        /// NextIs flags are not compared.
        /// </summary>
        internal bool FeaturesMatch(wordFeatures wdf, ContactRule ut)
        {
            if (isAlpha != wdf.isAlpha)
            {
                if ((isAlpha) || (wdf.isAlpha))
                {
                    return false;
                }
            }
            if (isNumericPlus != wdf.isNumericPlus)
            {
                if ((isNumericPlus) || (wdf.isNumericPlus))
                {
                    return false;
                }
            }

            if (StartsCap != wdf.StartsCap)
            {
                if ((StartsCap) || (wdf.StartsCap))
                {
                    return false;
                }
            }

            if (isStreetAbs != wdf.isStreetAbs)
            {
                if ((isStreetAbs) || (wdf.isStreetAbs))
                {
                    return false;
                }
            }

            if (isUnitAbs != wdf.isUnitAbs)
            {
                if ((isUnitAbs) || (wdf.isUnitAbs))
                {
                    return false;
                }
            }

            if (directions != wdf.directions)
            {
                if ((directions) || (wdf.directions))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The wd parameter hides the field of the same name, so the stored word is left unchanged.
        /// All six flags are overwritten and the same object is returned.
        /// </summary>
        internal wordFeatures getFeatures(string wd, ContactRule ut)
        {
            // The patterns are unanchored, so a flag is true if any part of the word fits. "12B"
            // sets isAlpha, StartsCap and isNumericPlus together, and "mG" counts as StartsCap
            // because any capital letter will do.
            Regex re = new Regex("[a-zA-Z]+");
            if (re.IsMatch(wd))
            {
                isAlpha = true;
            }
            else
            {
                isAlpha = false;
            }
            re = new Regex("[A-Z]\\w*");
            if (re.IsMatch(wd))
            {
                StartsCap = true;
            }
            else
            {
                StartsCap = false;
            }
            re = new Regex("[0-9,-]+");
            if (re.IsMatch(wd))
            {
                isNumericPlus = true;
            }
            else
            {
                isNumericPlus = false;
            }

            if (ut.unitAbs.contains(wd))
            {
                isUnitAbs = true;
            }
            else
            {
                isUnitAbs = false;
            }

            if (ut.streetAbs.contains(wd))
            {
                isStreetAbs = true;
            }
            else
            {
                isStreetAbs = false;
            }


            if (ut.directions.contains(wd))
            {
                directions = true;
            }
            else
            {
                directions = false;
            }

            return this;
        }

        internal void showPattern(System.IO.StreamWriter fo)
        {
            fo.WriteLine("directions:" + Convert.ToString(directions));
            fo.WriteLine("isStreetAbs:" + Convert.ToString(isStreetAbs));
            fo.WriteLine("isUnitAbs:" + Convert.ToString(isUnitAbs));
            fo.WriteLine("isNumericPlus:" + Convert.ToString(isNumericPlus));
            fo.WriteLine("isAlpha:" + Convert.ToString(isAlpha));
            fo.WriteLine("StartsCap:" + Convert.ToString(StartsCap));
        }

        /// <summary>
        /// True for a word such as "Pune": it has letters and a capital, no digit, comma or hyphen,
        /// and is in none of the three lists.
        /// </summary>
        internal bool isNPType()
        {
            if (StartsCap && isAlpha && !isNumericPlus && !isStreetAbs && !isUnitAbs && !directions)
            {
                return true;
            }
            return false;
        }

        internal bool wordFeaturesMatch(string wordA, string wordB)
        {
            return false;
        }
    }
}
