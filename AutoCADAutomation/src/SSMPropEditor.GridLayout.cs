/*
 * Styles, sizes and fills the Xceed grids of the sheet-set property editor form, and counts or
 * labels AcSmSheet elements in the XML document Doc. The width methods share one calculation. They
 * detach a Resize handler, start from the grid's width and subtract the other visible columns, the
 * group side margins, the row selector pane and the fixed column splitter. The column gets what is
 * left less extramargin, and the handler is reattached in finally. Sheet counting follows the
 * DoNotPlot rule: a sheet counts when that child is "0" or when it is absent. Errors are shown in
 * a message box and logged through ClsLogError, not rethrown.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Xceed.Grid;
using Xceed.Utils.Collections;
using AutoCADAutomation.All_Classes;
namespace AutoCADAutomation
{
  public partial class SSMPropEditor : Office2007RibbonForm
  {
    /// <summary>
    /// Gives the selection of all seven grids a Snow background, black SelectionForeColor and blue
    /// SelectionVisualStyle fore color. This happens only on the Windows NT platform and only when
    /// the major version is not 3, 4 or 5. A major version of 6 or 10 gets the styles. Any other
    /// platform, or those three versions, leaves the grids' selection colors untouched.
    /// </summary>
    private void PropertyGridStyle()
    {
      try
      {
        OperatingSystem osInfo = Environment.OSVersion;

        // Both checks must pass; the version test alone is not enough, since only Win32NT reaches
        // it.
        if (osInfo.Platform == PlatformID.Win32NT)
        {
          if (!((osInfo.Version.Major == 3) || (osInfo.Version.Major == 4) || (osInfo.Version.Major == 5)))
          {
            gridControl1.SelectionBackColor = Color.Snow;
            gridControl1.SelectionForeColor = Color.Black;
            gridControl1.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridControl1.SelectionVisualStyle)).ForeColor = Color.Blue;

            gridControl2.SelectionBackColor = Color.Snow;
            gridControl2.SelectionForeColor = Color.Black;
            gridControl2.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridControl2.SelectionVisualStyle)).ForeColor = Color.Blue;

            gridSheetSetProp.SelectionBackColor = Color.Snow;
            gridSheetSetProp.SelectionForeColor = Color.Black;
            gridSheetSetProp.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridSheetSetProp.SelectionVisualStyle)).ForeColor = Color.Blue;


            gridProjectControl.SelectionBackColor = Color.Snow;
            gridProjectControl.SelectionForeColor = Color.Black;
            gridProjectControl.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridProjectControl.SelectionVisualStyle)).ForeColor = Color.Blue;

            gridSheetCustomProp.SelectionBackColor = Color.Snow;
            gridSheetCustomProp.SelectionForeColor = Color.Black;
            gridSheetCustomProp.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridSheetCustomProp.SelectionVisualStyle)).ForeColor = Color.Blue;

            gridSheetCreation.SelectionBackColor = Color.Snow;
            gridSheetCreation.SelectionForeColor = Color.Black;
            gridSheetCreation.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridSheetCreation.SelectionVisualStyle)).ForeColor = Color.Blue;

            gridSheetSetCustomProp.SelectionBackColor = Color.Snow;
            gridSheetSetCustomProp.SelectionForeColor = Color.Black;
            gridSheetSetCustomProp.SelectionVisualStyle.BackColor = Color.Snow;
            ((Xceed.Grid.GridElementStyle)(gridSheetSetCustomProp.SelectionVisualStyle)).ForeColor = Color.Blue;
          }
        }


      }
      catch (Exception ex)
      {
        // A failure partway leaves the grids before it styled and those after it unstyled; the
        // form keeps running because nothing is rethrown.
        MessageBoxEx.Show("Error Occured-PropertyGridStyle()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->PropertyGridStyle(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
    }
    /// <summary>
    /// Counts plottable sheets across every AcSmSheet element anywhere in Doc. A sheet adds one for
    /// each direct child whose propname is "DoNotPlot" and whose inner text is "0", and adds one
    /// when it has no such child. For example, three sheets holding DoNotPlot "0", DoNotPlot "1"
    /// and no DoNotPlot give 1 + 0 + 1 = 2.
    /// </summary>
    private int GetAllSheetCount()
    {
      int Count = 0;
      bool recordfound = false;
      try
      {
        XmlNodeList nodes = Doc.SelectNodes(".//AcSmSheet");
        foreach (XmlNode node2 in nodes)
        {
          // Reset per sheet so a DoNotPlot seen on an earlier sheet does not suppress the fallback
          // count for this one.
          recordfound = false;
          // Each direct child is expected to carry a propname attribute. A child without one makes
          // Attributes["propname"] null, and the exception, caught below, ends the count at the
          // value reached.
          foreach (XmlNode node1 in node2)
          {
            if (node1.Attributes["propname"].Value == "DoNotPlot")
            {
              if (node1.InnerText == "0")
              {
                Count = Count + 1;
              }
              // Set for any DoNotPlot value, not just "0", so a sheet flagged "1" is neither
              // counted here nor by the fallback below.
              recordfound = true;
            }
          }
          // A sheet with no DoNotPlot property at all is treated as plottable and counted once.
          if (!(recordfound))
          {
            Count = Count + 1;
          }
        }
      }
      catch (Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-GetAllSheetCount()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->GetAllSheetCount(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
      // Returned even after a caught error, so callers receive a partial count rather than an
      // exception.
      return Count;
    }

    /// <summary>
    /// Stretches the visible column with the highest VisibleIndex of the given grid to fill the
    /// grid's remaining width. Example: a width of 500, two other visible columns of 100 and 150,
    /// no group templates, a row selector of 20 and a splitter of 5 give 500 - 250 + 5 - 20 - 5 =
    /// 230. The column becomes 230 - extramargin when that is positive.
    /// </summary>
    private void ExpandLastColumnGeneric(GridControl gridControl)
    {
      try
      {
        // The handler detached here, and reattached in finally, is gridControl1_Resize whichever
        // grid is passed in. The finally block reattaches it on every path, including after a
        // caught exception.
        gridControl.Resize -= gridControl1_Resize;

        int gridControlSpace, lastVisibleCol;
        gridControlSpace = gridControl.Size.Width;
        lastVisibleCol = 0;

        // Finds the largest VisibleIndex among visible columns; hidden columns are ignored even if
        // their index is higher.
        foreach (Column column in gridControl.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex > lastVisibleCol))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        // Zero means either no visible columns or only the one at position 0, so no column is
        // picked and every width is left as it was.
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridControl.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          // Every other visible column keeps its width; only their total is taken out of the
          // available space.
          foreach (Column column in gridControl.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                gridControlSpace = (gridControlSpace - column.Width);
              }
            }
          }
          // Five pixels are added back before the non-column areas are removed. Group side
          // margins, the row selector pane and the fixed column splitter then come off the width.
          gridControlSpace = (gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridControl.GroupTemplates)
          {
            gridControlSpace = (gridControlSpace - objGroup.SideMargin.Width);
          }
          gridControlSpace = (gridControlSpace - gridControl.RowSelectorPane.Width);
          gridControlSpace = (gridControlSpace - gridControl.FixedColumnSplitter.Width);
          // When the space left minus extramargin is zero or negative, the column keeps its
          // current width. Otherwise MinWidth is set to 20 before the new Width is assigned.
          if (((gridControlSpace - extramargin) > 0))
          {
            lastColumn.MinWidth = 20;
            lastColumn.Width = (gridControlSpace - extramargin);
          }
        }
      }
      catch (System.Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-ExpandLastColumnGeneric() " + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->ExpandLastColumnGeneric(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
      finally
      {
        gridControl.Resize += gridControl1_Resize;
      }
    }
    /// <summary>
    /// Runs the same calculation on gridControl1, but the column stretched is the visible one at
    /// VisibleIndex 1, the second visible position. It is not the one with the highest index. If no
    /// visible column sits at index 1, lastVisibleCol stays 0 and no width changes.
    /// </summary>
    private void ExpandLastColumn()
    {
      try
      {
        gridControl1.Resize -= gridControl1_Resize;

        int gridControlSpace, lastVisibleCol;
        gridControlSpace = gridControl1.Size.Width;
        lastVisibleCol = 0;

        foreach (Column column in gridControl1.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            // Only an exact match on 1 is taken. With three visible columns the second still
            // receives the leftover space, and the third keeps its width and is subtracted like
            // the first.
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridControl1.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridControl1.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                gridControlSpace = (gridControlSpace - column.Width);
              }
            }
          }
          // Same five-pixel allowance as the generic version, applied before the margins are taken
          // away.
          gridControlSpace = (gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridControl1.GroupTemplates)
          {
            gridControlSpace = (gridControlSpace - objGroup.SideMargin.Width);
          }
          gridControlSpace = (gridControlSpace - gridControl1.RowSelectorPane.Width);
          gridControlSpace = (gridControlSpace - gridControl1.FixedColumnSplitter.Width);
          if (((gridControlSpace - extramargin) > 0))
          {
            lastColumn.MinWidth = 20;
            lastColumn.Width = (gridControlSpace - extramargin);
          }
        }
      }
      catch (System.Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-ExpandLastColumn()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->ExpandLastColumn(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
      finally
      {
        gridControl1.Resize += gridControl1_Resize;
      }
    }

    /// <summary>
    /// Stretches the column at VisibleIndex 1 of gridControl2, detaching gridControl2_Resize
    /// meanwhile. It differs from ExpandLastColumn in two ways. It adds no five-pixel allowance. It
    /// can take extramargin off a second time when either grid holds many rows.
    /// </summary>
    private void ExpandLastColumnProperties()
    {
      try
      {
        gridControl2.Resize -= gridControl2_Resize;

        int gridControlSpace, lastVisibleCol;
        gridControlSpace = gridControl2.Size.Width;
        lastVisibleCol = 0;

        foreach (Column column in gridControl2.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridControl2.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridControl2.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                gridControlSpace = (gridControlSpace - column.Width);
              }
            }
          }
          // With no +5 here, the same measurements leave this grid's column five pixels narrower
          // than in the other width methods.
          foreach (Xceed.Grid.Group objGroup in gridControl2.GroupTemplates)
          {
            gridControlSpace = (gridControlSpace - objGroup.SideMargin.Width);
          }
          gridControlSpace = (gridControlSpace - gridControl2.RowSelectorPane.Width);
          gridControlSpace = (gridControlSpace - gridControl2.FixedColumnSplitter.Width);
          // Its own empty catch keeps a failed width assignment from skipping the row-count
          // adjustment below or raising the error message.
          try
          {
            if (((gridControlSpace - extramargin) > 0))
            {
              lastColumn.MinWidth = 20;
              lastColumn.Width = (gridControlSpace - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
          try
          {
            // DataRows is cast to ListBase to read Count. The condition holds when gridControl2
            // has more than 29 rows, or when gridControl1 has more than 16 and gridControl2 more
            // than 23. For example, 30 rows in gridControl2 alone triggers it. 25 rows with
            // gridControl1 at 16 does not, since 16 is not above 16.
            if (((((Xceed.Utils.Collections.ListBase)(gridControl2.DataRows)).Count > 29) || ((((Xceed.Utils.Collections.ListBase)(gridControl1.DataRows)).Count > 16) && (((Xceed.Utils.Collections.ListBase)(gridControl2.DataRows)).Count > 23))))
            {
              // Applies even when the assignment above was skipped, so it then shrinks whatever
              // width the column already had.
              lastColumn.Width = (lastColumn.Width - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
        }
      }
      catch (System.Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-ExpandLastColumnProperties()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->ExpandLastColumnProperties(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
      finally
      {
        gridControl2.Resize += gridControl2_Resize;
      }
    }
    /// <summary>
    /// Applies the second-visible-column stretch to five grids in turn: gridSheetSetProp,
    /// gridProjectControl, gridSheetCustomProp, gridSheetCreation and gridSheetSetCustomProp. Each
    /// block keeps the five-pixel allowance. An exception outside a block's inner try goes to the
    /// outer catch and stops the grids after it.
    /// </summary>
    private void ExpandLastColumnSheetShetRegion()
    {
      try
      {

        // All five handlers come off before any width changes, so resizing one grid's column
        // cannot start a handler of another midway.
        gridSheetSetProp.Resize -= gridSheetSetProp_Resize;
        gridProjectControl.Resize -= gridProjectControl_Resize;
        gridSheetCustomProp.Resize -= gridSheetCustomProp_Resize;
        gridSheetCreation.Resize -= gridSheetCreation_Resize;
        gridSheetSetCustomProp.Resize -= gridSheetSetCustomProp_Resize;

        // Each grid has its own space variable, so one grid's subtractions never reach another.
        // Only lastVisibleCol is shared.
        int gsp_gridControlSpace, p_gridControlSpace, scp_gridControlSpace, sc_gridControlSpace, ssc_gridControlSpace, lastVisibleCol;
        gsp_gridControlSpace = gridSheetSetProp.Size.Width;
        p_gridControlSpace = gridProjectControl.Size.Width;
        scp_gridControlSpace = gridSheetCustomProp.Size.Width;
        sc_gridControlSpace = gridSheetCreation.Size.Width;
        ssc_gridControlSpace = gridSheetSetCustomProp.Size.Width;
        lastVisibleCol = 0;

        foreach (Column column in gridSheetSetProp.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridSheetSetProp.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridSheetSetProp.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                gsp_gridControlSpace = (gsp_gridControlSpace - column.Width);
              }
            }
          }
          gsp_gridControlSpace = (gsp_gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridSheetSetProp.GroupTemplates)
          {
            gsp_gridControlSpace = (gsp_gridControlSpace - objGroup.SideMargin.Width);
          }
          gsp_gridControlSpace = (gsp_gridControlSpace - gridSheetSetProp.RowSelectorPane.Width);
          gsp_gridControlSpace = (gsp_gridControlSpace - gridSheetSetProp.FixedColumnSplitter.Width);
          // The empty catch confines a failed width assignment to this grid, letting the later
          // grids still be processed.
          try
          {
            if (((gsp_gridControlSpace - extramargin) > 0))
            {
              lastColumn.MinWidth = 20;
              lastColumn.Width = (gsp_gridControlSpace - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
        }
        // Reset so the 1 found in the previous grid cannot make this grid resize when it has no
        // visible column at index 1.
        lastVisibleCol = 0;
        foreach (Column column in gridProjectControl.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridProjectControl.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridProjectControl.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                p_gridControlSpace = (p_gridControlSpace - column.Width);
              }
            }
          }
          p_gridControlSpace = (p_gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridProjectControl.GroupTemplates)
          {
            p_gridControlSpace = (p_gridControlSpace - objGroup.SideMargin.Width);
          }
          p_gridControlSpace = (p_gridControlSpace - gridProjectControl.RowSelectorPane.Width);
          p_gridControlSpace = (p_gridControlSpace - gridProjectControl.FixedColumnSplitter.Width);
          try
          {
            if (((p_gridControlSpace - extramargin) > 0))
            {
              lastColumn.MinWidth = 20;
              lastColumn.Width = (p_gridControlSpace - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
        }
        // Reset again for gridSheetCustomProp, for the same reason as before each earlier grid.
        lastVisibleCol = 0;
        foreach (Column column in gridSheetCustomProp.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridSheetCustomProp.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridSheetCustomProp.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                scp_gridControlSpace = (scp_gridControlSpace - column.Width);
              }
            }
          }
          scp_gridControlSpace = (scp_gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridSheetCustomProp.GroupTemplates)
          {
            scp_gridControlSpace = (scp_gridControlSpace - objGroup.SideMargin.Width);
          }
          scp_gridControlSpace = (scp_gridControlSpace - gridSheetCustomProp.RowSelectorPane.Width);
          scp_gridControlSpace = (scp_gridControlSpace - gridSheetCustomProp.FixedColumnSplitter.Width);
          try
          {
            if (((scp_gridControlSpace - extramargin) > 0))
            {
              lastColumn.MinWidth = 20;
              lastColumn.Width = (scp_gridControlSpace - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
        }
        // Reset for gridSheetCreation; its width was captured in sc_gridControlSpace before any
        // grid was changed.
        lastVisibleCol = 0;
        foreach (Column column in gridSheetCreation.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridSheetCreation.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridSheetCreation.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                sc_gridControlSpace = (sc_gridControlSpace - column.Width);
              }
            }
          }
          sc_gridControlSpace = (sc_gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridSheetCreation.GroupTemplates)
          {
            sc_gridControlSpace = (sc_gridControlSpace - objGroup.SideMargin.Width);
          }
          sc_gridControlSpace = (sc_gridControlSpace - gridSheetCreation.RowSelectorPane.Width);
          sc_gridControlSpace = (sc_gridControlSpace - gridSheetCreation.FixedColumnSplitter.Width);
          try
          {
            if (((sc_gridControlSpace - extramargin) > 0))
            {
              lastColumn.MinWidth = 20;
              lastColumn.Width = (sc_gridControlSpace - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
        }
        // Reset for gridSheetSetCustomProp, the last grid; its handler is reattached with the
        // others in finally.
        lastVisibleCol = 0;
        foreach (Column column in gridSheetSetCustomProp.Columns)
        {
          if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
          {
            if ((column.VisibleIndex == 1))
            {
              lastVisibleCol = column.VisibleIndex;
            }
          }
        }
        if ((lastVisibleCol != 0))
        {
          Column lastColumn = gridSheetSetCustomProp.Columns.GetColumnAtVisibleIndex(lastVisibleCol);
          foreach (Column column in gridSheetSetCustomProp.Columns)
          {
            if ((((Xceed.Grid.GridElement)(((Column)(column)))).Visible))
            {
              if ((column != lastColumn))
              {
                ssc_gridControlSpace = (ssc_gridControlSpace - column.Width);
              }
            }
          }
          ssc_gridControlSpace = (ssc_gridControlSpace + 5);
          foreach (Xceed.Grid.Group objGroup in gridSheetSetCustomProp.GroupTemplates)
          {
            ssc_gridControlSpace = (ssc_gridControlSpace - objGroup.SideMargin.Width);
          }
          ssc_gridControlSpace = (ssc_gridControlSpace - gridSheetSetCustomProp.RowSelectorPane.Width);
          ssc_gridControlSpace = (ssc_gridControlSpace - gridSheetSetCustomProp.FixedColumnSplitter.Width);
          try
          {
            if (((ssc_gridControlSpace - extramargin) > 0))
            {
              lastColumn.MinWidth = 20;
              lastColumn.Width = (ssc_gridControlSpace - extramargin);
            }
          }
          catch (System.Exception ex)
          { }
        }

      }
      catch (System.Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-ExpandLastColumnSheetShetRegion()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->ExpandLastColumnSheetShetRegion(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
      finally
      {
        // Reattached in the same order they were detached, on every path out of the method.
        gridSheetSetProp.Resize += gridSheetSetProp_Resize;
        gridProjectControl.Resize += gridProjectControl_Resize;
        gridSheetCustomProp.Resize += gridSheetCustomProp_Resize;
        gridSheetCreation.Resize += gridSheetCreation_Resize;
        gridSheetSetCustomProp.Resize += gridSheetSetCustomProp_Resize;
      }
    }
    /// <summary>
    /// Rebuilds arrNewSelectedNodes with a display label for each ID in arrSelectedSheetIDs,
    /// walking index i up to arrSelectedNodes.Count. The label comes from the first AcSmSheet whose
    /// ID attribute matches. It is "Number - Title", or the title alone when the number is empty or
    /// whitespace. For example, Number "A-101" and Title "Plan" give "A-101 - Plan". Repeated
    /// labels are stored once.
    /// </summary>
    private void NewlySelectedNodes()
    {
      try
      {
        // A fresh list each call, so labels from an earlier selection never carry over.
        arrNewSelectedNodes = new ArrayList();
        XmlNodeList xNodeList = Doc.SelectNodes(@".//AcSmSheet");
        // Doc is copied into an XElement tree once before the loop. Every per-ID LINQ query
        // searches this copy, so edits made to Doc during the call are not seen.
        XElement xRoot = XElement.Load(new XmlNodeReader(Doc));
        for (int i = 0; i < (arrSelectedNodes.Count); i = i + 1)
        {
          string strNode1 = string.Empty;
          string strNode2 = string.Empty;
          string strCombinedString = string.Empty;
          string str1X = string.Empty;
          string str2X = string.Empty;
          string str3X = string.Empty;
          // If arrSelectedSheetIDs is shorter or holds a null, the exception is ignored and
          // strHashNo, a field, keeps its earlier value. That earlier ID then yields a label
          // already in the list, which is skipped.
          try
          {
            str1X = arrSelectedNodes[i].ToString();
            strHashNo = arrSelectedSheetIDs[i].ToString();
          }
          catch
          { }
          // A sheet element without an ID attribute throws here, which ends the whole method
          // through the outer catch. Title takes the last AcSmProp named "Title" among all
          // descendants, and Number takes the first named "Number".
          var ndProjPropList = from sheet in xRoot.Descendants("AcSmSheet").Where(sheet => sheet.Attribute("ID").Value == strHashNo)
                               select new
                               {
                                 LayoutTitle = (from t in sheet.Descendants("AcSmProp")
                                                where t.Attribute("propname").Value == "Title"
                                                select t).LastOrDefault(),
                                 LayoutNumber = (from t in sheet.Descendants("AcSmProp")
                                                 where t.Attribute("propname").Value == "Number"
                                                 select t).FirstOrDefault()
                               };

          // Both paths through the body end in break, so only the first sheet with the matching ID
          // contributes a label.
          foreach (var item in ndProjPropList)
          {
            string strColPropTile = Convert.ToString(item.LayoutTitle);
            // Convert.ToString of an element returns its markup. When the element is present,
            // its text value is used instead.
            if (item.LayoutTitle != null)
            {
              strColPropTile = item.LayoutTitle.Value;
            }
            string strColPropNumber = Convert.ToString(item.LayoutNumber);
            if (item.LayoutNumber != null)
            {
              strColPropNumber = item.LayoutNumber.Value;
            }
            // A missing Number element gives an empty string through Convert.ToString(null), so
            // the label falls back to the trimmed title alone.
            if (string.IsNullOrEmpty(strColPropNumber.Trim()))
            {
              strCombinedString = strColPropTile.Trim();
            }
            else
            {
              strCombinedString = strColPropNumber.Trim() + @" - " + strColPropTile.Trim();
            }
            // Labels are compared as whole strings, so two sheets sharing number and title produce
            // one entry.
            if (arrNewSelectedNodes.Contains(strCombinedString.ToString()))
            {
              break;
            }
            arrNewSelectedNodes.Add(strCombinedString.ToString());
            break;
          }
        }
      }
      catch (Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-NewlySelectedNodes()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->NewlySelectedNodes(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
    }
    /// <summary>
    /// Counts plottable sheets among those whose IDs are listed in arrSelectedSheetIDs, using the
    /// DoNotPlot rule of GetAllSheetCount. For each ID, the scan stops at the first AcSmSheet whose
    /// trimmed ID equals it. An ID listed twice counts twice; an ID with no matching sheet adds
    /// nothing.
    /// </summary>
    private int GetSelectedSheetCount()
    {
      string hashno = string.Empty;
      int Count = 0;
      bool recordfound = false;
      try
      {
        XmlNodeList nodes = Doc.SelectNodes(@".//AcSmSheet");
        for (int i = 0; i < arrSelectedSheetIDs.Count; i++)
        {
          // Cursor.Current is set to the wait cursor for every ID and every sheet examined; this
          // method does not set it back.
          System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
          try
          {
            // If the entry is null, ToString throws, the exception is ignored and hashno keeps the
            // previous ID. That sheet is then counted again.
            hashno = arrSelectedSheetIDs[i].ToString();
          }
          catch { }

          foreach (XmlNode node2 in nodes)
          {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // Only the sheet's ID is trimmed; hashno is compared as stored, so an ID with
            // surrounding spaces never matches.
            if (node2.Attributes["ID"].Value.ToString().Trim() == hashno)
            {
              // Reset per matching sheet; every count decision below depends only on this sheet's
              // children.
              recordfound = false;
              foreach (XmlNode node1 in node2)
              {
                if (node1.Attributes["propname"].Value == "DoNotPlot")
                {
                  if (node1.InnerText == "0")
                  {
                    Count = Count + 1;
                  }
                  recordfound = true;
                }
              }
              // A sheet with a DoNotPlot child has already added one or nothing above. One without
              // falls through and adds exactly one. Either way the break ends the scan of sheets
              // for this ID.
              if ((recordfound))
              {
                break;
              }
              Count = Count + 1;
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        DevComponents.DotNetBar.MessageBoxEx.Show("Error Occured-GetSelectedSheetCount()" + ex.Message, m_ResourceManager.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        ClsLogError.TrackAutoChart("SSMPropEditor->GetSelectedSheetCount(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> END ");
      }
      // As in GetAllSheetCount, a caught error still returns the count accumulated up to that
      // point.
      return Count;
    }
  }
}
