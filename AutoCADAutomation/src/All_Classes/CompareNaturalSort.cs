/*
 * Compares two dash-separated codes piece by piece for sorting, in the direction set by
 * SSMPropEditor.iSortFlag. It reports the outcome through ref arguments: iRes, and, for numeric
 * pieces, a swapped strA and strB.
 */
using System;

namespace AutoCADAutomation.All_Classes
{
    public class CompareNaturalSort
    {
        internal static void Custom_Compare(string[] strAry1, string[] strAry2, ref string strA, ref string strB, ref int iRes)
        {
            // Initialise current result to default return value -1
            iRes = -1;


            int iLength1 = 0;
            int iLength2 = 0;
            int iCount = 0;

            string strTemp = string.Empty;

            //Splitting strA and strB with - character gives two pieces (ex.A01-100 splits to A01 and 100, B-1 splits to B and 1) 
            strAry1 = strA.Split(new char[] { '-' });
            strAry2 = strB.Split(new char[] { '-' });

            iLength1 = strAry1.Length;
            iLength2 = strAry2.Length;

            // Only the pieces both strings have are compared; if all of them match ignoring case,
            // iRes stays -1, as for A-1 against a-1-2.
            if (iLength1 == iLength2)
            {
                iCount = iLength1;
            }
            else if (iLength1 > iLength2)
            {
                iCount = iLength2;
            }
            else
            {
                iCount = iLength1;
            }

            for (int iInc = 0; iInc < iCount; ++iInc)
            {
                string s1 = strAry1[iInc];
                string s2 = strAry2[iInc];

                // The first piece that differs, ignoring case, decides the result and ends the
                // loop.
                if (!s1.Equals(s2, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        // Flag 1 is ascending: A01-100 against A01-20 compares 100 with 20, swaps
                        // the pair and sets iRes to 1, while flag 0 gives -1 with no swap. Equal
                        // numbers written differently, such as 01 and 1, give -1 under either
                        // flag.
                        if (SSMPropEditor.iSortFlag == 1)
                        {
                            if (Convert.ToInt64(s1) > Convert.ToInt64(s2))
                            {
                                strTemp = strA;
                                strA = strB;
                                strB = strTemp;
                                iRes = 1;
                                break;
                            }
                            else
                            {
                                iRes = -1;
                                break;
                            }
                        }
                        else
                        {
                            if (Convert.ToInt64(s1) < Convert.ToInt64(s2))
                            {
                                strTemp = strA;
                                strA = strB;
                                strB = strTemp;
                                iRes = 1;
                                break;
                            }
                            else
                            {
                                iRes = -1;
                                break;
                            }
                        }

                    }
                    catch (System.FormatException)
                    {
                        // A piece that is not a whole number, including the empty piece after a
                        // trailing dash, falls back to culture-aware string.Compare with no swap.
                        // Flag 1 compares forwards, flag 0 backwards, and any other flag leaves
                        // -1. A number too big for Int64 throws OverflowException, which this
                        // catch does not take.
                        if (SSMPropEditor.iSortFlag == 1)
                        {
                            iRes = string.Compare(s1, s2);
                        }
                        else if (SSMPropEditor.iSortFlag == 0)
                        {
                            iRes = string.Compare(s2, s1);
                        }
                    }
                    break;
                }
            }
        }
    }
}
