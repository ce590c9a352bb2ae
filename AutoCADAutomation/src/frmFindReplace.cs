/*
 * Runs a modeless Find and Replace dialog that collects the search text, the replacement text,
 * match options, a search scope and a property set, and passes each button action to whoever
 * handles CalEvents. Before raising the event, each button records its action in strKeyEvent; the
 * subscriber reads that field, the public controls, and the strFindWhere and strFindProperty
 * strings kept in step with the radio-style checkboxes. The static FindReplaceInprocess flag is
 * set when the form loads and cleared when it closes. Closing also resets search state held in
 * static members of SSMPropEditor, while Hide keeps the instance and all its state for reuse.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using DevComponents.DotNetBar;
using System.Windows.Forms;
using System.Reflection;

namespace AutoCADAutomation
{
    public class frmFindReplace : Office2007Form
    {
        #region Private Variables

        /// <summary>
        /// Used after loading for the "Close" caption and for the error box title.
        /// </summary>
        System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());

        #endregion

        #region Public Variables

        /// <summary>
        /// Holds "FindNext", "Replace", "ReplaceAll" or "Cancel" when CalEvents is raised; "Hide"
        /// is recorded without raising the event.
        /// </summary>
        public string strKeyEvent = string.Empty;
        /// <summary>
        /// Scope of the search: "EveryWhere", "SheetSet" or "SelectedSheets".
        /// </summary>
        public string strFindWhere = string.Empty;
        /// <summary>
        /// Property set to search: "All", "Selected" or "AllExceptPath".
        /// </summary>
        public string strFindProperty = string.Empty;
        /// <summary>
        /// Re-entrance guard for CheckBox_CheckedChanged; true only while that handler is
        /// unchecking the other match-position boxes.
        /// </summary>
        public bool bCheckBox_CheckedChanged = false;
        /// <summary>
        /// Static, so it is shared by every instance; it is true from a successful Load until
        /// FormClosing runs.
        /// </summary>
        public static bool FindReplaceInprocess = false;
        /// <summary>
        /// Invoked directly with no null check, so a subscriber must be attached before any action
        /// button is clicked or the form closes.
        /// </summary>
        public event EventHandler CalEvents;

        #endregion

        public frmFindReplace()
        {
            InitializeComponent();
            // The three match-position boxes share one handler, which keeps at most one of them
            // checked.
            this.chkMatchBegin.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            this.chkMatchEnd.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            this.chkMatchWhole.CheckedChanged += new System.EventHandler(this.CheckBox_CheckedChanged);
            // These defaults match the boxes the designer checks (chkEverywhere,
            // chkPropAllExceptPaths). Those boxes are checked before their CheckedChanged handlers
            // are attached, so no handler sets these fields at startup.
            strFindWhere = "EveryWhere";
            strFindProperty = "AllExceptPath";
        }

        #region Form Load Close Events

        private void frmFindReplace_Load(object sender, EventArgs e)
        {
            try
            {
                System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());
                
                // Each caption is looked up using its English text as the resource key.
                this.Text = resourceManager.GetString("Find and Replace");
                
                this.lblFindWhat.Text = resourceManager.GetString("Find what"); ;
                this.lblReplaceWith.Text = resourceManager.GetString("Replace with"); ;
                this.btnFindNext.Text = resourceManager.GetString("Find Next");
                this.btnReplace.Text = resourceManager.GetString("Replace");
                this.btnReplaceAll.Text = resourceManager.GetString("Replace All"); ;
                this.gpSearchOptions.Text = resourceManager.GetString("Search Options"); ;
                this.btnCancel.Text = resourceManager.GetString("Cancel");
                this.btnHide.Text = resourceManager.GetString("Hide");
                this.chkMatchCase.Text = resourceManager.GetString("Match case"); 
                this.chkMatchWhole.Text = resourceManager.GetString("Match whole property only"); ;
                this.chkMatchBegin.Text = resourceManager.GetString("Match beginning of property only");
                this.chkMatchEnd.Text = resourceManager.GetString("Match end of property only");
                this.chkSearchAll.Text = resourceManager.GetString("Where to Find and Replace");
                this.gpFindWhere.Text = resourceManager.GetString("Where to Find and Replace"); ;
                this.chkEverywhere.Text = resourceManager.GetString("Everywhere");
                this.chkSelectedSheets.Text = resourceManager.GetString("Selected Sheets");
                this.chkSheetSet.Text = resourceManager.GetString("Sheet set");
                this.chkPropAllExceptPaths.Text = resourceManager.GetString("All Except Paths");
                this.chkPropSelected.Text = resourceManager.GetString("Selected");
                this.gpFindProperties.Text = resourceManager.GetString("Properties to find and replace"); ;
                this.chkPropAll.Text = resourceManager.GetString("All");

                // Set only after every caption has been assigned; if a lookup throws, the flag
                // stays false and the error is shown instead.
                FindReplaceInprocess = true;
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show(ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.strKeyEvent = "Cancel";
            // Close then runs FormClosing, which sets "Cancel" and raises CalEvents again, so the
            // subscriber receives Cancel twice on this path.
            this.CalEvents(sender, e);
            this.Close();
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            this.strKeyEvent = "Hide";
            // Hiding does not run FormClosing, so FindReplaceInprocess stays true and
            // SSMPropEditor's search state is kept.
            this.Hide();
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            this.strKeyEvent = "ReplaceAll";
            // Once any action has run, the Cancel button is relabelled "Close".
            this.btnCancel.Text = m_ResourceManager.GetString("Close");
            this.CalEvents(sender, e);
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            this.strKeyEvent = "Replace";
            this.btnCancel.Text = m_ResourceManager.GetString("Close");
            this.CalEvents(sender, e);
        }

        private void btnFindNext_Click(object sender, EventArgs e)
        {
            this.strKeyEvent = "FindNext";
            this.btnCancel.Text = m_ResourceManager.GetString("Close");
            this.CalEvents(sender, e);
        }

        private void chkFindWhere_CheckedChanged(object sender, EventArgs e)
        {
            // Dispatches on the sender's Name, upper-cased. Checked is not examined, so the field
            // is assigned on every change event from any of the three radios.
            string chkName = ((DevComponents.DotNetBar.Controls.CheckBoxX)(sender)).Name.ToString();

            if (chkName.ToUpper().ToString() == "CHKEVERYWHERE")
            {
                strFindWhere = "EveryWhere";

                // Leaving a "SelectedSheets" scope for "Everywhere" empties the selected sheet ids
                // and nodes that SSMPropEditor collected for find and replace.
                if (SSMPropEditor.PreviousSelection.Equals("SelectedSheets"))
                {
                    SSMPropEditor.arlFindReplSelectedSheetIds.Clear();
                    SSMPropEditor.nodeColSelectedFindRepl.Clear();
                }
            }
            else if (chkName.ToUpper().ToString() == "CHKSHEETSET")
                strFindWhere =  "SheetSet";
            else if (chkName.ToUpper().ToString() == "CHKSELECTEDSHEETS")
                strFindWhere = "SelectedSheets";
        }

        private void chkFindProperty_CheckedChanged(object sender, EventArgs e)
        {
            string chkName = ((DevComponents.DotNetBar.Controls.CheckBoxX)(sender)).Name.ToString();

            // Same name-based dispatch as chkFindWhere_CheckedChanged, mapping each radio to its
            // property-set string.
            if (chkName.ToUpper().ToString() == "CHKPROPALL")
                strFindProperty = "All";
            else if (chkName.ToUpper().ToString() == "CHKPROPSELECTED")
                strFindProperty = "Selected";
            else if (chkName.ToUpper().ToString() == "CHKPROPALLEXCEPTPATHS")
                strFindProperty = "AllExceptPath";
        }

        private void frmFindReplace_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Every close, whether from Cancel, the title bar or code, reports Cancel. The
                // subscriber is told first; then the previous search key and the word index are
                // cleared.
                this.strKeyEvent = "Cancel";
                this.CalEvents(sender, e);
                SSMPropEditor.strOldFindKey = string.Empty;
                SSMPropEditor.SearchWordIndex.Clear();
                FindReplaceInprocess = false;
            }
            catch (Exception ex)
            {
                // An exception swallowed here skips any reset steps that had not yet run, but
                // closing still proceeds.
                ex.ToString();
            }
        }

        #endregion

        #region Text Changed Events

        private void txtFindWhat_TextChanged(object sender, EventArgs e)
        {
            // Trim means text made only of spaces disables Find Next, Replace and Replace All,
            // just as empty text does.
            if (string.IsNullOrEmpty(Convert.ToString(this.txtFindWhat.Text.Trim())))
            {
                btnFindNext.Enabled = false;
                btnReplace.Enabled = false;
                btnReplaceAll.Enabled = false;
            }
            else
            {
                btnFindNext.Enabled = true;
                btnReplace.Enabled = true;
                btnReplaceAll.Enabled = true;
            }

        }

        #endregion

        #region Other Events

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.bCheckBox_CheckedChanged) return; //Avoid a re-entrance when changing other CheckBox 
            this.bCheckBox_CheckedChanged = true;

            var senderCheckBox = (DevComponents.DotNetBar.Controls.CheckBoxX)sender;

            // Unchecking a sibling raises its CheckedChanged, which returns at once because of the
            // flag. Example: with End checked, checking Begin clears End and Whole, leaving only
            // Begin checked. Unchecking the sender also clears the others, so zero or one box ends
            // up checked.
            foreach (var checkBox in new DevComponents.DotNetBar.Controls.CheckBoxX[] { this.chkMatchBegin, this.chkMatchEnd, this.chkMatchWhole })
            {
                if (checkBox != senderCheckBox) //!ReferenceEquals
                    checkBox.Checked = false;
            }
            // Cleared last, so the next user click is handled normally.
            this.bCheckBox_CheckedChanged = false;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Checked states are set before the CheckedChanged handlers are attached, so building the
        /// form raises none of the selection handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFindReplace));
            this.lblFindWhat = new DevComponents.DotNetBar.LabelX();
            this.lblReplaceWith = new DevComponents.DotNetBar.LabelX();
            this.btnFindNext = new DevComponents.DotNetBar.ButtonX();
            this.btnReplace = new DevComponents.DotNetBar.ButtonX();
            this.btnReplaceAll = new DevComponents.DotNetBar.ButtonX();
            this.gpSearchOptions = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkMatchCase = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkMatchWhole = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkMatchBegin = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkMatchEnd = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkSearchAll = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.txtFindWhat = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtReplaceWith = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.gpFindWhere = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkEverywhere = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkSelectedSheets = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkSheetSet = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.gpFindProperties = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.chkPropAll = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkPropAllExceptPaths = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.chkPropSelected = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.btnHide = new DevComponents.DotNetBar.ButtonX();
            this.gpSearchOptions.SuspendLayout();
            this.gpFindWhere.SuspendLayout();
            this.gpFindProperties.SuspendLayout();
            this.SuspendLayout();
            // lblFindWhat
            this.lblFindWhat.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFindWhat.Location = new System.Drawing.Point(12, 12);
            this.lblFindWhat.Name = "lblFindWhat";
            this.lblFindWhat.Size = new System.Drawing.Size(77, 19);
            this.lblFindWhat.TabIndex = 0;
            this.lblFindWhat.Text = "Find what:";
            // lblReplaceWith
            this.lblReplaceWith.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblReplaceWith.Location = new System.Drawing.Point(12, 65);
            this.lblReplaceWith.Name = "lblReplaceWith";
            this.lblReplaceWith.Size = new System.Drawing.Size(77, 19);
            this.lblReplaceWith.TabIndex = 2;
            this.lblReplaceWith.Text = "Replace with:";
            // chkMatchCase
            this.chkMatchCase.BackColor = System.Drawing.Color.Transparent;
            this.chkMatchCase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMatchCase.Location = new System.Drawing.Point(13, 3);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(211, 19);
            this.chkMatchCase.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkMatchCase.TabIndex = 7;
            this.chkMatchCase.Text = "Match case";
            // chkMatchWhole
            this.chkMatchWhole.BackColor = System.Drawing.Color.Transparent;
            this.chkMatchWhole.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMatchWhole.Location = new System.Drawing.Point(13, 30);
            this.chkMatchWhole.Name = "chkMatchWhole";
            this.chkMatchWhole.Size = new System.Drawing.Size(211, 19);
            this.chkMatchWhole.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled; 
            this.chkMatchWhole.TabIndex = 8;
            this.chkMatchWhole.Text = "Match whole property only";
            // chkMatchBegin
            this.chkMatchBegin.BackColor = System.Drawing.Color.Transparent;
            this.chkMatchBegin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMatchBegin.Location = new System.Drawing.Point(290, 3);
            this.chkMatchBegin.Name = "chkMatchBegin";
            this.chkMatchBegin.Size = new System.Drawing.Size(211, 19);
            this.chkMatchBegin.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkMatchBegin.TabIndex = 10;
            this.chkMatchBegin.Text = "Match beginning of property only";
            // chkMatchEnd
            this.chkMatchEnd.BackColor = System.Drawing.Color.Transparent;
            this.chkMatchEnd.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkMatchEnd.Location = new System.Drawing.Point(290, 30);
            this.chkMatchEnd.Name = "chkMatchEnd";
            this.chkMatchEnd.Size = new System.Drawing.Size(211, 19);
            this.chkMatchEnd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkMatchEnd.TabIndex = 11;
            this.chkMatchEnd.Text = "Match end of property only";
            // chkSearchAll
            this.chkSearchAll.BackColor = System.Drawing.Color.Transparent;
            this.chkSearchAll.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkSearchAll.Location = new System.Drawing.Point(199, 41);
            this.chkSearchAll.Name = "chkSearchAll";
            this.chkSearchAll.Size = new System.Drawing.Size(211, 19);
            this.chkSearchAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkSearchAll.TabIndex = 9;
            this.chkSearchAll.Text = "Search all properties";
            this.chkSearchAll.Visible = false;
            // btnFindNext
            this.btnFindNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFindNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnFindNext.Location = new System.Drawing.Point(105, 103);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(81, 30);
            this.btnFindNext.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnFindNext.TabIndex = 3;
            this.btnFindNext.Text = "Find Next";
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // btnReplace
            this.btnReplace.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnReplace.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnReplace.Location = new System.Drawing.Point(195, 103);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(81, 30);
            this.btnReplace.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnReplace.TabIndex = 4;
            this.btnReplace.Text = "Replace";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // btnReplaceAll
            this.btnReplaceAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnReplaceAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnReplaceAll.Location = new System.Drawing.Point(285, 103);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(81, 30);
            this.btnReplaceAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnReplaceAll.TabIndex = 5;
            this.btnReplaceAll.Text = "Replace All";
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // gpSearchOptions
            this.gpSearchOptions.BackColor = System.Drawing.Color.White;
            this.gpSearchOptions.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpSearchOptions.BackgroundStyle.BackColorGradientAngle = 90;
            this.gpSearchOptions.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpSearchOptions.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.BackgroundStyle.BorderBottomWidth = 1;
            this.gpSearchOptions.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpSearchOptions.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.BackgroundStyle.BorderLeftWidth = 1;
            this.gpSearchOptions.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.BackgroundStyle.BorderRightWidth = 1;
            this.gpSearchOptions.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.BackgroundStyle.BorderTopWidth = 1;
            this.gpSearchOptions.BackgroundStyle.CornerDiameter = 4;
            this.gpSearchOptions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpSearchOptions.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpSearchOptions.BackgroundStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpSearchOptions.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpSearchOptions.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpSearchOptions.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.gpSearchOptions.Controls.Add(this.chkMatchCase);
            this.gpSearchOptions.Controls.Add(this.chkMatchWhole);
            this.gpSearchOptions.Controls.Add(this.chkMatchBegin);
            this.gpSearchOptions.Controls.Add(this.chkMatchEnd);
            this.gpSearchOptions.Controls.Add(this.chkSearchAll);
            this.gpSearchOptions.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpSearchOptions.Location = new System.Drawing.Point(12, 152);
            this.gpSearchOptions.Name = "gpSearchOptions";
            this.gpSearchOptions.Size = new System.Drawing.Size(540, 79);
            this.gpSearchOptions.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpSearchOptions.Style.BackColorGradientAngle = 90;
            this.gpSearchOptions.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpSearchOptions.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.Style.BorderBottomWidth = 1;
            this.gpSearchOptions.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpSearchOptions.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.Style.BorderLeftWidth = 1;
            this.gpSearchOptions.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.Style.BorderRightWidth = 1;
            this.gpSearchOptions.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpSearchOptions.Style.BorderTopWidth = 1;
            this.gpSearchOptions.Style.CornerDiameter = 4;
            this.gpSearchOptions.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpSearchOptions.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpSearchOptions.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpSearchOptions.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpSearchOptions.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpSearchOptions.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpSearchOptions.TabIndex = 12;
            this.gpSearchOptions.Text = "Search Options";
            // btnCancel
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.Location = new System.Drawing.Point(375, 103);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 30);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // txtFindWhat
            this.txtFindWhat.BackColor = System.Drawing.Color.White;
            this.txtFindWhat.Border.Class = "TextBoxBorder";
            this.txtFindWhat.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFindWhat.DisabledBackColor = System.Drawing.Color.White;
            this.txtFindWhat.ForeColor = System.Drawing.Color.Black;
            this.txtFindWhat.Location = new System.Drawing.Point(105, 10);
            this.txtFindWhat.Name = "txtFindWhat";
            this.txtFindWhat.PreventEnterBeep = true;
            this.txtFindWhat.Size = new System.Drawing.Size(447, 20);
            this.txtFindWhat.TabIndex = 1;
            this.txtFindWhat.TextChanged += new System.EventHandler(this.txtFindWhat_TextChanged);
            // txtReplaceWith
            this.txtReplaceWith.BackColor = System.Drawing.Color.White;
            this.txtReplaceWith.Border.Class = "TextBoxBorder";
            this.txtReplaceWith.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtReplaceWith.DisabledBackColor = System.Drawing.Color.White;
            this.txtReplaceWith.ForeColor = System.Drawing.Color.Black;
            this.txtReplaceWith.Location = new System.Drawing.Point(105, 63);
            this.txtReplaceWith.Name = "txtReplaceWith";
            this.txtReplaceWith.PreventEnterBeep = true;
            this.txtReplaceWith.Size = new System.Drawing.Size(447, 20);
            this.txtReplaceWith.TabIndex = 2;
            // gpFindWhere
            this.gpFindWhere.BackColor = System.Drawing.Color.White;
            this.gpFindWhere.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpFindWhere.BackgroundStyle.BackColorGradientAngle = 90;
            this.gpFindWhere.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpFindWhere.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.BackgroundStyle.BorderBottomWidth = 1;
            this.gpFindWhere.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFindWhere.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.BackgroundStyle.BorderLeftWidth = 1;
            this.gpFindWhere.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.BackgroundStyle.BorderRightWidth = 1;
            this.gpFindWhere.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.BackgroundStyle.BorderTopWidth = 1;
            this.gpFindWhere.BackgroundStyle.CornerDiameter = 4;
            this.gpFindWhere.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFindWhere.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFindWhere.BackgroundStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpFindWhere.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpFindWhere.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpFindWhere.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.gpFindWhere.Controls.Add(this.chkEverywhere);
            this.gpFindWhere.Controls.Add(this.chkSelectedSheets);
            this.gpFindWhere.Controls.Add(this.chkSheetSet);
            this.gpFindWhere.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpFindWhere.Location = new System.Drawing.Point(12, 249);
            this.gpFindWhere.Name = "gpFindWhere";
            this.gpFindWhere.Size = new System.Drawing.Size(540, 50);
            this.gpFindWhere.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpFindWhere.Style.BackColorGradientAngle = 90;
            this.gpFindWhere.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpFindWhere.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.Style.BorderBottomWidth = 1;
            this.gpFindWhere.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFindWhere.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.Style.BorderLeftWidth = 1;
            this.gpFindWhere.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.Style.BorderRightWidth = 1;
            this.gpFindWhere.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindWhere.Style.BorderTopWidth = 1;
            this.gpFindWhere.Style.CornerDiameter = 4;
            this.gpFindWhere.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFindWhere.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFindWhere.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpFindWhere.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpFindWhere.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFindWhere.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFindWhere.TabIndex = 13;
            this.gpFindWhere.Text = "Where to Find & Replace";
            // chkEverywhere
            this.chkEverywhere.BackColor = System.Drawing.Color.Transparent;
            this.chkEverywhere.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkEverywhere.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkEverywhere.Checked = true;
            this.chkEverywhere.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEverywhere.CheckValue = "Y";
            this.chkEverywhere.Location = new System.Drawing.Point(21, 4);
            this.chkEverywhere.Name = "chkEverywhere";
            this.chkEverywhere.Size = new System.Drawing.Size(132, 19);
            this.chkEverywhere.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkEverywhere.TabIndex = 7;
            this.chkEverywhere.Text = "Everywhere";
            this.chkEverywhere.CheckedChanged += new System.EventHandler(this.chkFindWhere_CheckedChanged);
            // chkSelectedSheets
            this.chkSelectedSheets.BackColor = System.Drawing.Color.Transparent;
            this.chkSelectedSheets.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkSelectedSheets.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkSelectedSheets.Location = new System.Drawing.Point(381, 4);
            this.chkSelectedSheets.Name = "chkSelectedSheets";
            this.chkSelectedSheets.Size = new System.Drawing.Size(132, 19);
            this.chkSelectedSheets.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkSelectedSheets.TabIndex = 8;
            this.chkSelectedSheets.Text = "Selected Sheets";
            this.chkSelectedSheets.CheckedChanged += new System.EventHandler(this.chkFindWhere_CheckedChanged);
            // chkSheetSet
            this.chkSheetSet.BackColor = System.Drawing.Color.Transparent;
            this.chkSheetSet.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkSheetSet.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkSheetSet.Location = new System.Drawing.Point(201, 4);
            this.chkSheetSet.Name = "chkSheetSet";
            this.chkSheetSet.Size = new System.Drawing.Size(132, 19);
            this.chkSheetSet.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkSheetSet.TabIndex = 10;
            this.chkSheetSet.Text = "Sheet Set";
            this.chkSheetSet.CheckedChanged += new System.EventHandler(this.chkFindWhere_CheckedChanged);
            // gpFindProperties
            this.gpFindProperties.BackColor = System.Drawing.Color.White;
            this.gpFindProperties.BackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpFindProperties.BackgroundStyle.BackColorGradientAngle = 90;
            this.gpFindProperties.BackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpFindProperties.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.BackgroundStyle.BorderBottomWidth = 1;
            this.gpFindProperties.BackgroundStyle.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFindProperties.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.BackgroundStyle.BorderLeftWidth = 1;
            this.gpFindProperties.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.BackgroundStyle.BorderRightWidth = 1;
            this.gpFindProperties.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.BackgroundStyle.BorderTopWidth = 1;
            this.gpFindProperties.BackgroundStyle.CornerDiameter = 4;
            this.gpFindProperties.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFindProperties.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFindProperties.BackgroundStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpFindProperties.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpFindProperties.CanvasColor = System.Drawing.SystemColors.Control;
            this.gpFindProperties.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.gpFindProperties.Controls.Add(this.chkPropAll);
            this.gpFindProperties.Controls.Add(this.chkPropAllExceptPaths);
            this.gpFindProperties.Controls.Add(this.chkPropSelected);
            this.gpFindProperties.DisabledBackColor = System.Drawing.Color.Empty;
            this.gpFindProperties.Location = new System.Drawing.Point(12, 316);
            this.gpFindProperties.Name = "gpFindProperties";
            this.gpFindProperties.Size = new System.Drawing.Size(540, 50);
            this.gpFindProperties.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.gpFindProperties.Style.BackColorGradientAngle = 90;
            this.gpFindProperties.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.gpFindProperties.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.Style.BorderBottomWidth = 1;
            this.gpFindProperties.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.gpFindProperties.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.Style.BorderLeftWidth = 1;
            this.gpFindProperties.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.Style.BorderRightWidth = 1;
            this.gpFindProperties.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.gpFindProperties.Style.BorderTopWidth = 1;
            this.gpFindProperties.Style.CornerDiameter = 4;
            this.gpFindProperties.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.gpFindProperties.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.gpFindProperties.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.gpFindProperties.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.gpFindProperties.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFindProperties.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.gpFindProperties.TabIndex = 14;
            this.gpFindProperties.Text = "Properties to Find & Replace";
            // chkPropAll
            this.chkPropAll.BackColor = System.Drawing.Color.Transparent;
            this.chkPropAll.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkPropAll.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkPropAll.Location = new System.Drawing.Point(21, 4);
            this.chkPropAll.Name = "chkPropAll";
            this.chkPropAll.Size = new System.Drawing.Size(132, 19);
            this.chkPropAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkPropAll.TabIndex = 7;
            this.chkPropAll.Text = "All";
            this.chkPropAll.CheckedChanged += new System.EventHandler(this.chkFindProperty_CheckedChanged);
            // chkPropAllExceptPaths
            this.chkPropAllExceptPaths.BackColor = System.Drawing.Color.Transparent;
            this.chkPropAllExceptPaths.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkPropAllExceptPaths.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkPropAllExceptPaths.Checked = true;
            this.chkPropAllExceptPaths.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPropAllExceptPaths.CheckValue = "Y";
            this.chkPropAllExceptPaths.Location = new System.Drawing.Point(381, 4);
            this.chkPropAllExceptPaths.Name = "chkPropAllExceptPaths";
            this.chkPropAllExceptPaths.Size = new System.Drawing.Size(132, 19);
            this.chkPropAllExceptPaths.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkPropAllExceptPaths.TabIndex = 8;
            this.chkPropAllExceptPaths.Text = "All Except Paths";
            this.chkPropAllExceptPaths.CheckedChanged += new System.EventHandler(this.chkFindProperty_CheckedChanged);
            // chkPropSelected
            this.chkPropSelected.BackColor = System.Drawing.Color.Transparent;
            this.chkPropSelected.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkPropSelected.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.chkPropSelected.Location = new System.Drawing.Point(201, 4);
            this.chkPropSelected.Name = "chkPropSelected";
            this.chkPropSelected.Size = new System.Drawing.Size(132, 19);
            this.chkPropSelected.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkPropSelected.TabIndex = 10;
            this.chkPropSelected.Text = "Selected";
            this.chkPropSelected.CheckedChanged += new System.EventHandler(this.chkFindProperty_CheckedChanged);
            // btnHide
            this.btnHide.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnHide.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnHide.Location = new System.Drawing.Point(465, 103);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(81, 30);
            this.btnHide.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnHide.TabIndex = 15;
            this.btnHide.Text = "Hide";
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // frmFindReplace
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(564, 375);
            this.Controls.Add(this.btnHide);
            this.Controls.Add(this.gpFindProperties);
            this.Controls.Add(this.gpFindWhere);
            this.Controls.Add(this.txtReplaceWith);
            this.Controls.Add(this.txtFindWhat);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gpSearchOptions);
            this.Controls.Add(this.btnReplaceAll);
            this.Controls.Add(this.btnReplace);
            this.Controls.Add(this.btnFindNext);
            this.Controls.Add(this.lblReplaceWith);
            this.Controls.Add(this.lblFindWhat);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(580, 414);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(580, 414);
            this.Name = "frmFindReplace";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Find and Replace";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFindReplace_FormClosing);
            this.Load += new System.EventHandler(this.frmFindReplace_Load);
            this.gpSearchOptions.ResumeLayout(false);
            this.gpFindWhere.ResumeLayout(false);
            this.gpFindProperties.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Control Declaration

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.LabelX lblFindWhat;
        private DevComponents.DotNetBar.LabelX lblReplaceWith;
        /// <summary>
        /// The action buttons, text boxes and option checkboxes are public so the CalEvents
        /// subscriber can read and enable them.
        /// </summary>
        public DevComponents.DotNetBar.ButtonX btnFindNext;
        public DevComponents.DotNetBar.ButtonX btnReplace;
        public DevComponents.DotNetBar.ButtonX btnReplaceAll;
        private DevComponents.DotNetBar.Controls.GroupPanel gpSearchOptions;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        public DevComponents.DotNetBar.Controls.TextBoxX txtFindWhat;
        public DevComponents.DotNetBar.Controls.TextBoxX txtReplaceWith;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkMatchCase;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkMatchWhole;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkMatchBegin;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkMatchEnd;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkSearchAll;
        private DevComponents.DotNetBar.Controls.GroupPanel gpFindWhere;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkEverywhere;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkSelectedSheets;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkSheetSet;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkPropAllExceptPaths;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkPropSelected;
        private DevComponents.DotNetBar.Controls.GroupPanel gpFindProperties;
        public DevComponents.DotNetBar.Controls.CheckBoxX chkPropAll;
        private DevComponents.DotNetBar.ButtonX btnHide;

        #endregion
    }
}
