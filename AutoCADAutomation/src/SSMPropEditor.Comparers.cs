/*
 * Holds the sort logic for tree nodes, a natural-order string comparer, a borderless tooltip
 * window and a plain record of sheet tooltip fields. Both node comparers read DisplayValue from
 * each node's TreeTagItem tag and choose the strings to compare. They then pass the strings to
 * CompareNaturalSort.Custom_Compare, which writes the result into r by reference. They sort only
 * while SSMPropEditor.iSortFlag is 0 or 1. NaturalSort reads the same flag to pick the direction
 * of its part-by-part comparison.
 */
using DevComponents.DotNetBar;
using AutoCADAutomation.All_Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
    }

    /// <summary>
    /// Auto-sizing borderless window that shows one wrapping label. It takes no focus when shown,
    /// and the style bits give it tool-window behaviour and a drop shadow.
    /// </summary>
    internal sealed class SheetTooltipWindow : Form
    {
        private readonly Label lblContent;

        public SheetTooltipWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            AutoScaleMode = AutoScaleMode.None;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            DoubleBuffered = true;
            BackColor = Color.White;
            Padding = new Padding(8, 8, 8, 8);

            // A maximum height of 0 leaves the height unbounded, so text wraps at 520 pixels and
            // the window grows downward. UseMnemonic false keeps '&' characters literal.
            lblContent = new Label
            {
                AutoSize = true,
                MaximumSize = new Size(520, 0),
                ForeColor = Color.Black,
                BackColor = Color.White,
                UseMnemonic = false
            };

            Controls.Add(lblContent);
        }

        public int MaximumWidth
        {
            get => lblContent.MaximumSize.Width;
            // Setting the wrap width keeps the height unbounded.
            set => lblContent.MaximumSize = new Size(value, 0);
        }

        public void UpdateText(string text)
        {
            lblContent.Text = text ?? string.Empty;
        }

        /// <summary>
        /// Returning true lets the tooltip appear without taking focus from the window under the
        /// cursor.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00000080; // WS_EX_TOOLWINDOW
                cp.ClassStyle |= 0x00020000; // CS_DROPSHADOW
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen borderPen = new Pen(Color.Black, 1))
            {
                // Width and height are one less because a 1-pixel pen draws just past the
                // rectangle's right and bottom edges.
                Rectangle rect = new Rectangle(0, 0, Width - 1, Height - 1);
                e.Graphics.DrawRectangle(borderPen, rect);
            }
        }
    }

    /// <summary>
    /// Compares two Node objects' tag's DisplayValue for sorting logic.
    /// </summary>
    public class AdvTreeIComparer : IComparer
    {
        /// <summary>
        /// Override of IComparer interface's method, it is where the sorting is done.
        /// </summary>
        /// <param name="x">a DevComponents.AdvTree.Node</param>
        /// <param name="y">a DevComponents.AdvTree.Node</param>
        /// <returns>Compare(x,y)</returns>
        public int Compare(object x, object y)
        {
            // Neither the casts nor the Tag casts are checked. An object that is not a Node, or a
            // tag that is not a TreeTagItem, throws NullReferenceException.
            DevComponents.AdvTree.Node nodeX = x as DevComponents.AdvTree.Node;
            DevComponents.AdvTree.Node nodeY = y as DevComponents.AdvTree.Node;
            string[] xN, yN;
            string xs = Convert.ToString((nodeX.Tag as TreeTagItem).DisplayValue);
            // Splitting on " - " turns "A-101 - Floor Plan" into ["A-101", "Floor Plan"].
            xN = xs.Split(new string[] { " - " }, StringSplitOptions.None);
            string ys = Convert.ToString((nodeY.Tag as TreeTagItem).DisplayValue);
            yN = ys.Split(new string[] { " - " }, StringSplitOptions.None);

            // If either value has three or more pieces, both arrays are cut to two: the first
            // piece, then the rest rejoined with " - ". "A-101 - Plan - Level 1" becomes ["A-101",
            // "Plan - Level 1"]. A single-piece value on the other side becomes [value, ""].
            if (xN.Length >= 3 || yN.Length >= 3)
            {
                int xsidxDash = xs.IndexOf('-');  // Finds the first dash
                xs.Substring(Math.Min(xsidxDash + 2, xs.Length));
                string xsnewString = string.Join(" - ", xN.Skip(1));  // Join the rest of the array

                // Keep the first element and append the joined rest
                xN = xN.Take(1).ToArray();
                xN = xN.Concat(new string[] { xsnewString }).ToArray();



                int ysidxDash = ys.IndexOf('-');  // Finds the first dash
                string ysnewString = string.Join(" - ", yN.Skip(1));  // Join the rest of the array
                ys.Substring(Math.Min(ysidxDash + 2, ys.Length));

                // Keep the first element and append the joined rest
                yN = yN.Take(1).ToArray();
                yN = yN.Concat(new string[] { ysnewString }).ToArray();
            }

            // By default the text after the first separator is compared, or the whole value when
            // there is no separator.
            xs = xN.Count() >= 2 ? xN[1] : xN[0];
            ys = yN.Count() >= 2 ? yN[1] : yN[0];

            if (xN[0] != null && xN.Count() == 1)
            {
                xs = xN[0];
            }


            // A first piece that starts with a letter and holds no digit, as in "Notes - General",
            // makes the full DisplayValue the compared text instead of its tail.
            if (Regex.IsMatch(xN[0], @"^[A-Za-z][^0-9]*$") && xN.Count() == 2)
            {
                xs = Convert.ToString((nodeX.Tag as TreeTagItem).DisplayValue);

            }
            if (yN[0] != null && yN.Count() == 1)
            {
                ys = yN[0];
            }
            if (Regex.IsMatch(yN[0], @"^[A-Za-z][^0-9]*$") && yN.Count() == 2)
            {

                ys = Convert.ToString((nodeY.Tag as TreeTagItem).DisplayValue);

            }

            // -2 is returned as is when iSortFlag is neither 0 nor 1, because Custom_Compare is
            // then not called.
            int r = -2;
            if (SSMPropEditor.iSortFlag == 1 || SSMPropEditor.iSortFlag == 0)
            {
                CompareNaturalSort.Custom_Compare(xN, yN, ref xs, ref ys, ref r);
            }
            return r;
        }
    }

    /// <summary>
    /// Compares two Node objects' tag for sorting logic based on the node's title number: xxx.n
    /// </summary>
    public class AdvTreeSortTitleNumberIComparer : IComparer
    {
        /// <summary>
        /// Override of IComparer interface's method, it is where the sorting is done.
        /// </summary>
        /// <param name="x">a DevComponents.AdvTree.Node</param>
        /// <param name="y">a DevComponents.AdvTree.Node</param>
        /// <returns>Compare(x,y)</returns>
        public int Compare(object x, object y)
        {
            DevComponents.AdvTree.Node nodeX = x as DevComponents.AdvTree.Node;
            DevComponents.AdvTree.Node nodeY = y as DevComponents.AdvTree.Node;

            string strX = Convert.ToString((nodeX.Tag as TreeTagItem).DisplayValue);
            string strY = Convert.ToString((nodeY.Tag as TreeTagItem).DisplayValue);

            // This comparer passes null arrays, so Custom_Compare gets only the full DisplayValue
            // strings.
            string[] strArrayX = null;
            string[] strArrayY = null;

            int r = -2;
            if (SSMPropEditor.iSortFlag == 1 || SSMPropEditor.iSortFlag == 0)
            {
                CompareNaturalSort.Custom_Compare(strArrayX, strArrayY, ref strX, ref strY, ref r);
            }
            return r;
        }
    }

    /// <summary>
    /// Orders strings by comparing digit runs as numbers and other runs as text, so "A9" sorts
    /// before "A10".
    /// </summary>
    public class NaturalSort : Comparer<string>, IDisposable
    {
        /// <summary>
        /// Caches the split of each string, keyed by the original text, for the comparer's
        /// lifetime. After Dispose the table is null and Compare throws.
        /// </summary>
        private Dictionary<string, string[]> table;
        public NaturalSort()
        {
            table = new Dictionary<string, string[]>();
        }

        public void Dispose()
        {
            table.Clear();
            table = null;
        }

        public override int Compare(string x, string y)
        {
            // Equal strings, including two nulls, return 0 before any splitting. A null on only
            // one side throws at the dictionary lookup.
            if (x == y)
            {
                return 0;
            }

            string[] xParts;
            if (!table.TryGetValue(x, out xParts))
            {
                // Spaces are removed first, and the capture group keeps the digit runs in the
                // result. "A 10b" gives ["A", "10", "b"], and "A9" gives ["A", "9", ""].
                xParts = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, xParts);
            }

            string[] yParts;
            if (!table.TryGetValue(y, out yParts))
            {
                yParts = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, yParts);
            }

            // The first differing part decides. With iSortFlag 1 the parts are compared x to y;
            // any other value swaps them to reverse the order. For "A10" and "A9", index 1
            // compares 10 with 9.
            for (int i = 0; i < xParts.Length && i < yParts.Length; i++)
            {
                if (xParts[i] != yParts[i])
                {
                    if (SSMPropEditor.iSortFlag == 1)
                    {
                        return PartCompare(xParts[i], yParts[i]);
                    }
                    else
                    {
                        return PartCompare(yParts[i], xParts[i]);
                    }


                }
            }

            // When all shared parts match, the string with more parts sorts first, whatever
            // iSortFlag is.
            if (yParts.Length > xParts.Length)
            {
                return 1;
            }
            else if (xParts.Length > yParts.Length)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Parts are compared numerically only when both parse as int. Otherwise, including digit
        /// runs too long for int, the comparison falls back to a culture-sensitive string compare.
        /// </summary>
        private static int PartCompare(string left, string right)
        {
            int x, y;
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            return !int.TryParse(right, out y)
                ? left.CompareTo(right)
                : x.CompareTo(y);
        }

    }

    /// <summary>
    /// Plain string fields describing one sheet, for display in a tooltip.
    /// </summary>
    public class SheetsTooltip
    {
        public string Status { get; set; }
        public string Sheet { get; set; }
        public string Description { get; set; }
        public string Views { get; set; }
        public string FileName { get; set; }
        public string Location { get; set; }
        public string FileSize { get; set; }
        public string LastSaved { get; set; }
        public string LastEditedBy { get; set; }
        public string SheetSize { get; set; }
    }
}
