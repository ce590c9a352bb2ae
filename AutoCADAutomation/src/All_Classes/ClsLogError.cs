/*
 * Logs messages and wraps message text to a pixel width for display. MessageSplit breaks the text
 * at its own line breaks and passes each line to MessageSplit2. MessageSplit2 measures growing
 * prefixes with an auto-sized WinForms Label and inserts newlines where a line would get too wide.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoCADAutomation.All_Classes
{
    class ClsLogError
    {
        #region METHODS TO WRITE LOGS
        /// <summary>
        /// Appends one line with the time, the function name and the message to SSMPropEditor.log
        /// in the user's temp folder. A failed write is ignored, so logging never stops the caller.
        /// </summary>
        public static void TrackAutoChart(string strFunctionName, string StrMessage)
        {
            try
            {
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SSMPropEditor.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strFunctionName + " " + StrMessage + Environment.NewLine);
            }
            catch
            {
            }
        }

        public static string MessageSplit(string msg, float width = 800)
        {
            // Turns \r\n and lone \r into \n, so one Split covers all three line-break styles.
            msg = msg.Replace("\r\n", "\n");
            msg = msg.Replace("\r", "\n");
            char[] charSeparators = new char[] { '\n' };
            string[] msgArr = msg.Split(charSeparators, StringSplitOptions.None);
            msg = "";
            // Width is rebalanced only for single-line text; with two or more lines, every line
            // wraps at the width passed in.
            var nolineadjustsize = (msgArr.Length > 1 ? true : false);
            foreach (string m in msgArr)
            {
                msg += MessageSplit2(m, ref width, nolineadjustsize) + "\n";
            }

            return msg;
        }

        private static string MessageSplit2(string msg, ref float width, bool noadjustwidth = true)
        {
            if (msg.Trim() == "") return "";
            System.Windows.Forms.Label l1;
            l1 = new System.Windows.Forms.Label();
            l1.Text = msg;
            l1.AutoSize = true;

            string Raw, Editted, GoodPiece;
            int numLines;

            if (!noadjustwidth)
            {
                // Rebalances width so lines come out even: PreferredWidth 2000 at width 800 gives
                // 2.5, which Convert.ToInt16 rounds to 2; 2*800 is not within 1 px of 2000, so
                // numLines becomes 3 and width becomes 2000/3 by integer division, 666.
                numLines = Convert.ToInt16(l1.PreferredWidth / width);
                if (!(Math.Abs((numLines * width) - l1.PreferredWidth) < 1))
                {
                    numLines += 1;
                }
                if (numLines > 1)
                {
                    width = (l1.PreferredWidth / numLines);
                }
            }

            List<string> lines = new List<string>();
            Editted = "";
            Raw = "";
            GoodPiece = null;
            foreach (char c in msg)
            {
                Raw += c;
                l1.Text = Raw.TrimEnd();
                // Ratio of the trimmed text's width to the target width; 1 means exactly one line
                // wide.
                double l1w = (l1.PreferredWidth / width);
                // A space at 95% or more of the width ends the line there, and the trailing space
                // is dropped.
                if (c == ' ' && l1w >= .95)
                {
                    Editted += Raw.TrimEnd() + "\n";
                    Raw = "";
                    GoodPiece = null;
                    l1w = 0;
                    continue;
                }
                else if (l1w - 1 >= 0.1)
                {
                    // Past 110% a break is forced. If a prefix that reached 100% was recorded, the
                    // line ends there and the rest carries on; otherwise the line ends after the
                    // current character.
                    if (GoodPiece == null)
                    {
                        Editted += Raw.TrimEnd() + "\n";
                        Raw = "";
                        l1w = 0;
                    }
                    else
                    {
                        Editted += GoodPiece + "\n";
                        Raw = Raw.Substring(GoodPiece.Length);
                        GoodPiece = null;
                        l1w = 0;
                    }
                    continue;
                }
                if (l1w >= 1 && GoodPiece == null)
                {
                    GoodPiece = Raw;
                }
            }
            Editted += Raw.TrimEnd();
            return Editted;
        }

        #endregion METHODS TO WRITE LOGS
    }
}
