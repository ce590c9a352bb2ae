/*
 * Text search helpers. ReplaceALLString replaces every occurrence of a literal word,
 * HighlightKeyWords runs regex replacements for a comma-separated word list, and CheckFind and
 * SearchOptions answer whether text matches and where. Exceptions in the first two are logged
 * through ClsLogError.TrackAutoChart and shown in a MessageBoxEx, and the source text is then
 * returned as it was.
 */
using DevComponents.DotNetBar;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xceed.Grid;

namespace AutoCADAutomation.All_Classes
{
    class clsFindReplace
    {
        public string ReplaceALLString(string strSource, string strSearchWord, string strReplaceWord, GridElementStyle cssClass, bool fullMatch, bool bMatchCase)
        {
            string strFunctionName = "clsFindReplace->ReplaceALLString(): ";

            try
            {

                // An empty source or search word returns the source as is; null is not equal to
                // string.Empty, so it goes on, and any resulting exception ends in the catch.
                if (strSource == string.Empty || strSearchWord == string.Empty)
                {
                    return strSource;
                }
                else
                {
                    if (!bMatchCase)
                    {
                        // Regex.Escape makes the search word literal, and doubling $ keeps the
                        // replacement literal: replacing a with $1 in cat gives c$1t.
                        return Regex.Replace(strSource, Regex.Escape(strSearchWord), strReplaceWord.Replace("$", "$$"), RegexOptions.IgnoreCase);
                    }
                    else
                    {
                        // String.Replace compares ordinally, so only exact-case hits change.
                        return strSource.Replace(strSearchWord, strReplaceWord);
                    }
                }               
            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart(strFunctionName, ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: ReplaceALLString() ->" + ex.ToString());
            }
            return strSource;
        }

        public string HighlightKeyWords(string strSource, string strSearchWord, GridElementStyle cssClass, bool fullMatch, bool bMatchCase, string strEvent)
        {
            string strFunctionName = "clsFindReplace->HighlightKeyWords(): ";
            RegexOptions objRegexOptions;
            try
            {
                if (strSource == string.Empty || strSearchWord == string.Empty)
                {
                    return strSource;
                }
                // Words are split on commas, trimmed, and blanks dropped; through Aggregate, each
                // word is replaced in turn on the output of the previous one.
                string[] words = strSearchWord.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (bMatchCase)
                {
                    // Multiline and Singleline affect only ^, $ and ., which escaped words never
                    // contain, so this amounts to a case-sensitive match.
                    objRegexOptions = RegexOptions.Multiline | RegexOptions.Singleline;
                }
                else
                {
                    objRegexOptions = RegexOptions.IgnoreCase;
                }
                // $0 is the whole match, so each hit is written back as found.
                string strFormat = "$0";
                // For the FindNext event no replacement runs, and the source comes back untouched.
                if (strEvent != "FindNext")
                {
                    if (!fullMatch)
                    {
                        // Words are matched as typed; case is ignored only when case matching is off.
                        return words
                    .Select(word => word.Trim()).Where(word => word.Length > 0)
                                        .Aggregate(
                                            strSource,
                                            (current, pattern) => Regex.Replace(
                                                current,
                                                Regex.Escape(pattern),
                                                strFormat,
                                                objRegexOptions
                                            )
                                        );
                    }
                    else
                    {
                        // \b boundaries make a whole-word match: Plan hits in Plan A but not in
                        // Floorplan.
                        return words
                .Select(word => word.Trim()).Where(word => word.Length > 0).Select(word => "\\b" + Regex.Escape(word) + "\\b")
                                        .Aggregate(
                                            strSource,
                                            (current, pattern) => Regex.Replace(
                                                current,
                                                pattern,
                                                strFormat,
                                                objRegexOptions
                                            )
                                        );
                    }
                }
                return strSource;
            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart(strFunctionName, ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
                MessageBoxEx.Show("Error Occured: HighlightKeyWords() ->" + ex.ToString());
            }
            return strSource;
        }

        /// <summary>
        /// Matching here is a case-insensitive ordinal IndexOf, and iWordIndx is the first hit or
        /// -1 when absent: in Sheet A, the word a is found at 6.
        /// </summary>
        public bool CheckFind(string strSource, string strSearchWord, bool fullMatch, bool bMatchCase, out int iWordIndx)
        {
            iWordIndx = 0;
            bool bMatch = false;
            if (strSource == string.Empty || strSearchWord == string.Empty)
            {
                bMatch = false;
            }
            iWordIndx = strSource.IndexOf(strSearchWord, StringComparison.OrdinalIgnoreCase);
            if (iWordIndx >= 0) { bMatch = true; }
            return bMatch;
        }

        /// <summary>
        /// Combines case, whole-value, starts-with and ends-with options; the last three ignore
        /// case unless case is to match.
        /// </summary>
        public bool SearchOptions(string strSource, string strSearchWord, bool bMatchCase, bool fullMatch, bool bMatchBegin, bool bMatchEnd, out int iWordIndx)
        {
            iWordIndx = 0;
            iWordIndx = 0;
            bool bMatch = false;
            // Used by the whole-value, starts-with and ends-with checks below.
            StringComparison comparison = bMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            if (bMatchCase)
            {
                if (strSource == string.Empty || strSearchWord == string.Empty)
                {
                    bMatch = false;
                }
                // IndexOf without a comparison argument uses the current culture; with case
                // matching and no position option, this hit alone decides.
                iWordIndx = strSource.IndexOf(strSearchWord);
                if (iWordIndx >= 0) { bMatch = true; }

                // With case matching plus any position option, the substring hit is discarded and
                // the case-sensitive checks below decide.
                if (fullMatch | bMatchBegin | bMatchEnd)
                {
                    bMatch = false;
                }
            }

            // Options are tried in this order, and any one that holds makes a match: with case off
            // and starts-with on, A-101 Plan matches a-1.
            if (fullMatch && strSource.Equals(strSearchWord, comparison))
            {
                bMatch = true;
            }
            else if (bMatchBegin && strSource.StartsWith(strSearchWord, comparison))
            {
                bMatch = true;
            }
            else if (bMatchEnd && strSource.EndsWith(strSearchWord, comparison))
            {
                bMatch = true;
            }

            // Plain substring search runs when no option is set; iWordIndx stays 0 on paths that
            // reach no IndexOf.
            if (!bMatchCase && !fullMatch && !bMatchBegin && !bMatchEnd)
            {
                iWordIndx = strSource.IndexOf(strSearchWord, StringComparison.OrdinalIgnoreCase);
                if (iWordIndx >= 0) { bMatch = true; }
            }
            return bMatch;
        }
    }
}
