// Stand-in for the Xceed Editors library (Xceed.Editors): the editor controls, built on the
// matching Windows Forms controls.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Utils.Collections;

namespace Xceed.Editors
{
    public enum EnhancedBorderStyle
    {
        None
    }

    public class WinPanel : Panel
    {
        public WinPanel()
        {
        }
    }

    public class WinButton : Button
    {
        public WinButton(string text)
        {
            Text = text;
            TabStop = false;
            // A click on a side button leaves the focus in the text box it belongs to.
            SetStyle(ControlStyles.Selectable, false);
            // A button's colour, not the text box's it sits in.
            BackColor = SystemColors.Control;
        }

        // Mono draws no text on a button lower than about 22 pixels, as a side button in a row
        // is; its text is drawn here in the middle of the button.
        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            TextRenderer.DrawText(pevent.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
        }
    }

    /// <summary>
    /// The side buttons of a WinTextBox, shown inside its right edge in the order added.
    /// </summary>
    public class WinButtonList : ListBase
    {
        private readonly Control owner;

        internal WinButtonList(Control owner)
        {
            this.owner = owner;
        }

        public WinButton this[int index]
        {
            get { return (WinButton)Items[index]; }
        }

        public void Add(WinButton button)
        {
            Items.Add(button);
            button.Dock = DockStyle.Right;
            owner.Controls.Add(button);
            // Docked controls added later sit further in, so the first button stays rightmost.
            button.BringToFront();
        }
    }

    public class WinTextBox : TextBox
    {
        private readonly EnhancedBorderStyle borderStyle;

        public WinTextBox(EnhancedBorderStyle borderStyle)
        {
            this.borderStyle = borderStyle;
            BorderStyle = System.Windows.Forms.BorderStyle.None;
            // Mono keeps a one-line text box as high as its font, which cuts the lower part of
            // letters such as g and p; a multi-line one without wrapping shows its line whole in
            // the height of the row.
            Multiline = true;
            WordWrap = false;
            SideButtons = new WinButtonList(this);
        }

        public WinButtonList SideButtons { get; }

        // A new text box with the same look and side buttons (name, text, width), without the
        // click handlers of earlier activations.
        internal WinTextBox CloneForEdit()
        {
            WinTextBox copy = new WinTextBox(borderStyle);
            copy.Font = Font;
            foreach (WinButton button in SideButtons)
            {
                WinButton buttonCopy = new WinButton(button.Text);
                buttonCopy.Name = button.Name;
                buttonCopy.Width = button.Width;
                copy.SideButtons.Add(buttonCopy);
            }
            return copy;
        }
    }

    /// <summary>
    /// A drop-down list. DropDownControl holds the size and look of the list part: its width
    /// sets how wide the list opens.
    /// </summary>
    public class WinComboBox : ComboBox
    {
        internal WinComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DropDownControl = new GridControl();
        }

        public GridControl DropDownControl { get; }

        public Size DropDownSize
        {
            get { return DropDownControl.Size; }
            set { DropDownControl.Size = value; }
        }

        protected override void OnDropDown(EventArgs e)
        {
            DropDownWidth = Math.Max(Width, Math.Max(1, DropDownControl.Width));
            base.OnDropDown(e);
        }

        internal WinComboBox CloneForEdit()
        {
            WinComboBox copy = new WinComboBox();
            copy.Font = Font;
            copy.DropDownControl.Size = DropDownControl.Size;
            return copy;
        }
    }
}
