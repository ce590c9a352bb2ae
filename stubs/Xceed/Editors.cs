// Stand-in for the Xceed Grid library: cell editors (Xceed.Grid.Editors) and cell viewers
// (Xceed.Grid.Viewers). An editor with a template control opens a copy of that control over the
// cell being edited; plain text and check box cells are edited in the grid's own view.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xceed.Editors;

namespace Xceed.Grid.Editors
{
    public delegate void CellEditorEventHandler(object sender, CellEditorEventArgs e);

    public class CellEditorEventArgs : EventArgs
    {
        internal CellEditorEventArgs(Control control, Cell cell)
        {
            Control = control;
            Cell = cell;
        }

        public Control Control { get; }

        internal Cell Cell { get; }
    }

    public abstract class CellEditorManager
    {
        internal CellEditorManager()
        {
        }

        /// <summary>
        /// Raised when the editor control has been made for a cell, before it is shown.
        /// </summary>
        public event CellEditorEventHandler SettingControlAppearance;

        /// <summary>
        /// Raised when the editor control is shown over a cell; each activation gets a new
        /// control.
        /// </summary>
        public event CellEditorEventHandler ActivatingControl;

        // True when the editor shows its own control over the cell instead of the grid's view.
        internal virtual bool CreatesOwnControl
        {
            get { return false; }
        }

        // The control shown over the cell, or null when the grid edits the cell in its own view.
        internal virtual Control CreateEditControl(Cell cell)
        {
            return null;
        }

        internal virtual object GetEditedValue(Control control)
        {
            return control.Text;
        }

        internal virtual void SetEditedValue(Control control, object value)
        {
            control.Text = Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        internal void RaiseSettingControlAppearance(Control control, Cell cell)
        {
            SettingControlAppearance?.Invoke(this, new CellEditorEventArgs(control, cell));
        }

        internal void RaiseActivatingControl(Control control, Cell cell)
        {
            ActivatingControl?.Invoke(this, new CellEditorEventArgs(control, cell));
        }
    }

    /// <summary>
    /// Edits text. With a WinTextBox template, a copy of it (side buttons included) is shown over
    /// the cell.
    /// </summary>
    public class TextEditor : CellEditorManager
    {
        private readonly WinTextBox template;

        internal TextEditor()
        {
        }

        public TextEditor(WinTextBox templateControl)
        {
            template = templateControl;
        }

        internal override bool CreatesOwnControl
        {
            get { return template != null; }
        }

        internal override Control CreateEditControl(Cell cell)
        {
            if (template == null)
                return null;
            WinTextBox textBox = template.CloneForEdit();
            SetEditedValue(textBox, cell.Value);
            return textBox;
        }
    }

    public class CheckBoxEditor : CellEditorManager
    {
        public CheckBoxEditor()
        {
        }
    }

    /// <summary>
    /// Edits with a drop-down list of the rows of a table: the cell takes the value member of the
    /// chosen row, the list shows the display format with %Column% replaced by that column.
    /// </summary>
    public class ComboBoxEditor : CellEditorManager
    {
        private readonly ComboBoxSource source;

        public ComboBoxEditor(DataSet dataSource, string dataMember, string valueMember, string displayFormat)
        {
            source = new ComboBoxSource(dataSource, dataMember, valueMember, displayFormat);
            TemplateControl = new WinComboBox();
        }

        public WinComboBox TemplateControl { get; }

        internal override bool CreatesOwnControl
        {
            get { return true; }
        }

        internal override Control CreateEditControl(Cell cell)
        {
            WinComboBox comboBox = TemplateControl.CloneForEdit();
            foreach (ComboBoxSource.Entry entry in source.Entries())
                comboBox.Items.Add(entry);
            SetEditedValue(comboBox, cell.Value);
            return comboBox;
        }

        internal override object GetEditedValue(Control control)
        {
            ComboBoxSource.Entry entry = ((ComboBox)control).SelectedItem as ComboBoxSource.Entry;
            return entry == null ? null : entry.Value;
        }

        internal override void SetEditedValue(Control control, object value)
        {
            ComboBox comboBox = (ComboBox)control;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                ComboBoxSource.Entry entry = (ComboBoxSource.Entry)comboBox.Items[i];
                if (string.Equals(Convert.ToString(entry.Value, CultureInfo.InvariantCulture), text, StringComparison.Ordinal))
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
            }
            comboBox.SelectedIndex = -1;
        }
    }

    // The rows of a DataSet table as value and display text pairs.
    internal class ComboBoxSource
    {
        private static readonly Regex FieldPattern = new Regex("%([^%]+)%");

        private readonly DataSet dataSet;
        private readonly string dataMember;
        private readonly string valueMember;
        private readonly string displayFormat;

        internal ComboBoxSource(DataSet dataSet, string dataMember, string valueMember, string displayFormat)
        {
            this.dataSet = dataSet;
            this.dataMember = dataMember;
            this.valueMember = valueMember;
            this.displayFormat = displayFormat;
        }

        internal class Entry
        {
            internal Entry(object value, string text)
            {
                Value = value;
                Text = text;
            }

            internal object Value { get; }

            internal string Text { get; }

            public override string ToString()
            {
                return Text;
            }
        }

        internal IEnumerable<Entry> Entries()
        {
            DataTable table = dataSet == null ? null : dataSet.Tables[dataMember];
            if (table == null)
                yield break;
            foreach (System.Data.DataRow row in table.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                    continue;
                object value = table.Columns.Contains(valueMember) ? row[valueMember] : null;
                yield return new Entry(value, Format(row, value));
            }
        }

        internal string DisplayOf(object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            foreach (Entry entry in Entries())
            {
                if (string.Equals(Convert.ToString(entry.Value, CultureInfo.InvariantCulture), text, StringComparison.Ordinal))
                    return entry.Text;
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private string Format(System.Data.DataRow row, object value)
        {
            if (string.IsNullOrEmpty(displayFormat))
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            return FieldPattern.Replace(displayFormat, match =>
            {
                string field = match.Groups[1].Value;
                return row.Table.Columns.Contains(field) ? Convert.ToString(row[field], CultureInfo.CurrentCulture) : match.Value;
            });
        }
    }
}

namespace Xceed.Grid.Viewers
{
    using Xceed.Grid.Editors;

    public abstract class CellViewerManager
    {
        internal CellViewerManager()
        {
        }

        internal virtual string GetDisplayText(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    public class TextViewer : CellViewerManager
    {
        public TextViewer(WinTextBox templateControl)
        {
        }
    }

    /// <summary>
    /// Shows the display text of the table row whose value member equals the cell's value.
    /// </summary>
    public class ComboBoxViewer : CellViewerManager
    {
        private readonly ComboBoxSource source;

        public ComboBoxViewer(DataSet dataSource, string dataMember, string valueMember, string displayFormat)
        {
            source = new ComboBoxSource(dataSource, dataMember, valueMember, displayFormat);
        }

        internal override string GetDisplayText(object value)
        {
            return source.DisplayOf(value);
        }
    }
}
