/*
 * Splits a sheet-set XML tree into per-element files on disk. The tree is an AcSmDatabase element
 * holding AcSmSheetSet, AcSmSubset and AcSmSheet elements. For check-in it also mirrors that tree
 * as vault folders, AdvTree nodes and clsHierarchyItem entries. GenerateTreeForVaultCheckIn walks
 * the XML recursively, writes a trimmed XML per element, converts it with ClassDSTXML.XMLtoDSS,
 * creates folders through vaultIntegration, and stores each item on a node Tag and in its parent's
 * _children, so ProcessNodes can later upload the tree bottom-up. ReproduceChildFilesAfterSave
 * does the same file splitting with no vault work. RefreshFromVault and ReLoadDownloadedFile pull
 * files back, merge them into the .dst, and reload it through form-level fields.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using Xceed.Grid.Persistence;
using Xceed.Editors;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using OfficeOpenXml;
using Ookii.Dialogs;
using Autodesk.Connectivity.WebServicesTools;
using AutoCADAutomation.All_Classes;

using VDF = Autodesk.DataManagement.Client.Framework;
using ACET = Autodesk.Connectivity.WebServices;
using UDP = Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;

using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.PendingItems;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties.FolderCategorization;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.SearchQueries;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Settings;

using Autodesk.DataManagement.Client.Framework.Vault.ExplorerUtilities.Dialogs;
using Autodesk.DataManagement.Client.Framework.Vault.ExtensibilityTools;
using Autodesk.DataManagement.Client.Framework.Vault.Library;

namespace AutoCADAutomation
{
    public partial class SSMPropEditor : Office2007RibbonForm
    {
        #region Generate Xml and load into treeview for check in
        /// <summary>
        /// Recursively rewrites every non-excluded sheet set, subset and sheet under List as its
        /// own XML file plus a converted binary file beneath strWorkingFolder, without touching the
        /// vault. NodeVal.Tag carries the relative path built so far. For example, with an empty
        /// Tag, a set shown as "Plant" gives WorkingFolder\Plant\Plant.dss, and its children
        /// recurse with Tag "Plant\". A subset "Area1" then gives
        /// WorkingFolder\Plant\Area1\Area1.dsu, and its sheet "S01" lands beside it as S01.dsh.
        /// </summary>
        private void ReproduceChildFilesAfterSave(XmlNodeList List, XmlNode xmlParent, System.Windows.Forms.TreeNode NodeVal, string strWorkingFolder)
        {
            // The outer handler only catches failures outside the per-node handler, such as List
            // or NodeVal being null, and reports them to the user as well as the log.
            try
            {
                    // Each element gets its own try block, so an element that fails to write or
                    // convert is logged and its siblings are still processed.
                    for (int tvcountForChildNode = 0; tvcountForChildNode < List.Count; tvcountForChildNode++)
                            {
                                XmlNode name = List[tvcountForChildNode];
                                try
                                {
                                    // Text content has no element name to match against, so it is
                                    // passed over here.
                                    if (name.NodeType == XmlNodeType.Text)
                                    {
                                           continue;
                                    }

                                #region IF NOT EXCLUDE IN LIST
                                // Elements that IsInExcludeList reports as excluded are skipped
                                // along with their whole subtree, because recursion only happens
                                // inside the branches below.
                                if (IsInExcludeList(name.Name) == false)
                                {
                                    // NodeVal.Tag must hold a string path; a null Tag throws here
                                    // and the per-node handler logs it and skips this element.
                                    string strval = NodeVal.Tag.ToString();

                                    string SheetSet = "";

                                    #region if Name is SheetSet

                                    // A sheet set's file is wrapped in a copy of the database root
                                    // (xmlParent), so xmlParent must be non-null in this branch;
                                    // recursive calls pass null because only this branch reads it.
                                    if (name.Name == "AcSmSheetSet")
                                    {
                                        // blnIsVault is a form-level flag, raised whenever a sheet
                                        // set element is met.
                                        blnIsVault = true;
                                        SheetSet = GetDisplayString(name);

                                        strval += SheetSet;
                                        string strMainFolder = string.Empty;
                                        // The set's path is appended to the incoming Tag. A fresh
                                        // top-level call with an empty Tag makes the folder
                                        // WorkingFolder\<set name>.
                                        strMainFolder = strWorkingFolder + "\\" + strval;
                                        if (!(Directory.Exists(strMainFolder)))
                                        {
                                            Directory.CreateDirectory(strMainFolder);
                                        }

                                        string strXMLPath = strMainFolder + "\\" + SheetSet + ".xml";
                                        string strDSTPath = strMainFolder + "\\" + SheetSet + ".dss";

                                        XmlDocument doc1 = new XmlDocument();

                                        // Removes the AcSmSheetSet children from xmlParent itself,
                                        // so the caller's database element is changed, not a copy.
                                        // The imported root then carries only its other children,
                                        // and the trimmed set is appended to it.
                                        for (int Count = 0; Count < xmlParent.ChildNodes.Count; Count++)
                                        {
                                            XmlNode data = xmlParent.ChildNodes[Count];
                                            if (data.Name.ToString() == "AcSmSheetSet")
                                            {
                                                xmlParent.RemoveChild(data);
                                            }
                                        }
                                        // ImportNode makes a deep copy owned by doc1; a node from
                                        // another document cannot be appended directly.
                                        XmlNode node1 = doc1.ImportNode(xmlParent, true);
                                        doc1.AppendChild(node1);
                                        // The set is cloned before import, so the trimming below
                                        // edits only the copy and leaves the source element intact
                                        // for the recursion at the end.
                                        XmlNode filenode = name.CloneNode(true);

                                        XmlNode result1 = doc1.ImportNode(filenode, true);
                                        // Empties each direct AcSmSubset and AcSmSheet child but
                                        // keeps the element and its attributes. The set file then
                                        // lists its members without their contents, which go into
                                        // their own files.
                                        foreach (XmlNode strchildd in result1.ChildNodes)
                                        {
                                            if (strchildd.Name == "AcSmSubset")
                                            {
                                                XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                                int PropertyCount = nodeCount1.Count;

                                                for (int Count = 0; Count < PropertyCount; Count++)
                                                {
                                                    // ChildNodes is a live list, so index 0 is removed
                                                    // PropertyCount times. With 3 children, [0] is
                                                    // removed three times and the element ends empty.
                                                    XmlNode data = nodeCount1[0];

                                                    strchildd.RemoveChild(data);
                                                }
                                            }
                                            else if (strchildd.Name == "AcSmSheet")
                                            {
                                                XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                                int PropertyCount = nodeCount1.Count;

                                                for (int Count = 0; Count < PropertyCount; Count++)
                                                {
                                                    XmlNode data = nodeCount1[0];
                                                    strchildd.RemoveChild(data);
                                                }
                                            }
                                        }
                                        // doc1.FirstChild is still the imported root here because
                                        // the XML declaration is only inserted afterwards.
                                        doc1.FirstChild.AppendChild(result1);

                                        // The declaration is created last and placed before the
                                        // document element, so the saved file starts with version
                                        // 1.0 and UTF-8.
                                        XmlDeclaration xmlDeclaration1 = doc1.CreateXmlDeclaration("1.0", null, null);
                                        xmlDeclaration1.Encoding = "UTF-8";
                                        XmlElement root1 = doc1.DocumentElement;
                                        doc1.InsertBefore(xmlDeclaration1, root1);
                                        // A null encoding makes XmlTextWriter write UTF-8.
                                        // Formatting.None writes the XML without added
                                        // indentation; the using block closes the file before the
                                        // converter opens it.
                                        using (XmlTextWriter xtw = new XmlTextWriter(strXMLPath, null))
                                        {
                                            xtw.Formatting = Formatting.None;
                                            doc1.Save(xtw);
                                        }


                                        // The XML written above is the input; the binary target
                                        // sits next to it with the same base name and a .dss
                                        // extension.
                                        ClassDSTXML cls1 = new ClassDSTXML();
                                        cls1.XMLtoDSS(strXMLPath, strDSTPath);

                                        // A throwaway TreeNode serves only to carry the extended
                                        // path in its Tag. The trailing backslash lets children
                                        // append their own names directly.
                                        if (name.ChildNodes.Count > 0)
                                        {
                                            strval = strval + "\\";
                                            System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                            node.Tag = strval;

                                            ReproduceChildFilesAfterSave(name.ChildNodes, null, node, strWorkingFolder);
                                        }
                                    }

                                    #endregion

                                    #region if Name is Sheets

                                    else if (name.Name == "AcSmSheet")
                                    {
                                        // Sheets are named by GetNodeFileName instead of the
                                        // display string used for sets and subsets.
                                        string strSHTFileName = GetNodeFileName(name);

                                        strval += strSHTFileName;

                                        string strMainFolder = string.Empty;
                                        strMainFolder = strWorkingFolder + "\\" + strval;

                                        // Drops the last path segment, so the sheet's files go
                                        // into the folder of its parent. For example,
                                        // WorkingFolder\Plant\Area1\S01 becomes
                                        // WorkingFolder\Plant\Area1.
                                        strMainFolder = strMainFolder.Remove(strMainFolder.LastIndexOf("\\"));

                                        if (!(Directory.Exists(strMainFolder)))
                                        {
                                            Directory.CreateDirectory(strMainFolder);
                                        }
                                        string strXMLPath = strMainFolder + "\\" + strSHTFileName + ".xml";
                                        string strSHTPath = strMainFolder + "\\" + strSHTFileName + ".dsh";

                                        XmlDocument xmldmt = new XmlDocument();
                                        // The clone is trimmed in place and then loaded into its
                                        // own document, so the source sheet element keeps its
                                        // children.
                                        XmlNode newchild = name.CloneNode(true);

                                        foreach (XmlNode strchildd in newchild.ChildNodes)
                                        {
                                            if (strchildd.Name == "AcSmSubset")
                                            {
                                                XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                                int PropertyCount = nodeCount1.Count;

                                                for (int Count = 0; Count < PropertyCount; Count++)
                                                {
                                                    XmlNode data = nodeCount1[0];

                                                    strchildd.RemoveChild(data);
                                                }
                                            }
                                            else if (strchildd.Name == "AcSmSheet")
                                            {
                                                XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                                int PropertyCount = nodeCount1.Count;

                                                for (int Count = 0; Count < PropertyCount; Count++)
                                                {
                                                    XmlNode data = nodeCount1[0];
                                                    strchildd.RemoveChild(data);
                                                }
                                            }
                                        }
                                        // Loading from OuterXml after trimming gives a standalone
                                        // document whose root is the trimmed sheet.
                                        xmldmt.LoadXml(newchild.OuterXml);

                                        XmlDeclaration xmlDeclaration1 = xmldmt.CreateXmlDeclaration("1.0", null, null);
                                        xmlDeclaration1.Encoding = "UTF-8";
                                        XmlElement root1 = xmldmt.DocumentElement;
                                        xmldmt.InsertBefore(xmlDeclaration1, root1);
                                        // XmlDocument.Save with a path writes using the UTF-8
                                        // encoding named in the declaration.
                                        xmldmt.Save(strXMLPath);

                                        // Sheets convert to a .dsh file in the same folder as the
                                        // sheet XML.
                                        ClassDSTXML cls2 = new ClassDSTXML();
                                        cls2.XMLtoDSS(strXMLPath, strSHTPath);

                                        if (name.ChildNodes.Count == 0)
                                        {
                                            strval = strval + "\\";

                                            System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                            node.Tag = strval;

                                            ReproduceChildFilesAfterSave(name.ChildNodes, null, node, strWorkingFolder);
                                                    }
                                                }

                                #endregion

                                #region if Name is Subset

                                else if (name.Name == "AcSmSubset")
                                {
                                            // Subsets are named by their display string, and
                                            // unlike sheets they get a folder of their own named
                                            // after that string.
                                            string SubsetSTRNAm = GetDisplayString(name);

                                    strval += SubsetSTRNAm;

                                    string strMainFolder = string.Empty;
                                    // For a subset "Area1" reached with Tag "Plant\", the folder
                                    // becomes WorkingFolder\Plant\Area1, and both Area1.xml and
                                    // Area1.dsu are written inside it.
                                    strMainFolder = strWorkingFolder + "\\" + strval;
                                    if (!(Directory.Exists(strMainFolder)))
                                    {
                                        Directory.CreateDirectory(strMainFolder);
                                    }
                                    string strXMLPath = strMainFolder + "\\" + SubsetSTRNAm + ".xml";
                                    string strSBSPath = strMainFolder + "\\" + SubsetSTRNAm + ".dsu";

                                    XmlDocument xmldmt = new XmlDocument();
                                    XmlNode newchild = name.CloneNode(true);

                                    // Same trimming as for sheet sets: nested subsets and sheets
                                    // stay as empty placeholder elements in this subset's file.
                                    foreach (XmlNode strchildd in newchild.ChildNodes)
                                    {
                                        if (strchildd.Name == "AcSmSubset")
                                        {
                                            XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                            int PropertyCount = nodeCount1.Count;

                                            for (int Count = 0; Count < PropertyCount; Count++)
                                            {
                                                XmlNode data = nodeCount1[0];

                                                strchildd.RemoveChild(data);
                                            }
                                        }
                                        else if (strchildd.Name == "AcSmSheet")
                                        {
                                            XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                            int PropertyCount = nodeCount1.Count;

                                            for (int Count = 0; Count < PropertyCount; Count++)
                                            {
                                                XmlNode data = nodeCount1[0];
                                                strchildd.RemoveChild(data);
                                            }
                                        }
                                    }

                                    xmldmt.LoadXml(newchild.OuterXml);

                                    XmlDeclaration xmlDeclaration1 = xmldmt.CreateXmlDeclaration("1.0", null, null);
                                    xmlDeclaration1.Encoding = "UTF-8";
                                    XmlElement root1 = xmldmt.DocumentElement;
                                    xmldmt.InsertBefore(xmlDeclaration1, root1);
                                    xmldmt.Save(strXMLPath);

                                    ClassDSTXML cls2 = new ClassDSTXML();
                                    cls2.XMLtoDSS(strXMLPath, strSBSPath);

                                    // Recursion continues only when the subset has children; the
                                    // extended path makes nested sheets write into this subset's
                                    // folder.
                                    if (name.ChildNodes.Count > 0)
                                    {
                                        strval = strval + "\\";

                                        System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                        node.Tag = strval;

                                        ReproduceChildFilesAfterSave(name.ChildNodes, null, node, strWorkingFolder);
                                    }

                                }

                                #endregion

                                } // If not exculde in list
                                #endregion

                                }
                                catch (Exception exx)
                                {
                                    string msg4 = exx.ToString();
                                    // The per-element failure is only logged, with source, message
                                    // and stack trace, and the loop moves on to the next sibling.
                                    ClsLogError.TrackAutoChart("SSMPropEditor->ReproduceChildFilesAfterSave(): ", exx.Source + " ==> " + exx.Message + " ==> " + exx.StackTrace + " ==> " + "END ");
                                }
                            }
                }
            catch (Exception ex)
            {
                // Shows the full exception to the user and logs it, using the form's resource
                // title.
                MessageBoxEx.Show(ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"));
                ClsLogError.TrackAutoChart("SSMPropEditor->ReproduceChildFilesAfterSave(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
        }

        /// <summary>
        /// Builds the check-in tree while writing the same per-element files as
        /// ReproduceChildFilesAfterSave. ParentNode is the AdvTree node that receives new entries,
        /// ParentFolderID the vault folder new folders go under, and ParentItem the hierarchy item
        /// that collects children. DrawingFolder is the vault folder used for drawing entries.
        /// Paths differ from the save variant: a sheet set replaces the path, while subsets and
        /// sheets write into their parent's folder. For example, set "Plant" gives
        /// WorkingFolder\Plant\Plant.dss, subset "Area1" gives WorkingFolder\Plant\Area1.dsu, and
        /// its sheet "S01" gives WorkingFolder\Plant\Area1\S01.dsh.
        /// </summary>
        private void GenerateTreeForVaultCheckIn(XmlNodeList List, DevComponents.AdvTree.Node ParentNode, long ParentFolderID, clsHierarchyItem ParentItem, XmlNode xmlParent, System.Windows.Forms.TreeNode NodeVal, string WorkingFolder, ACET.Folder DrawingFolder)
        {
            // Failures outside the per-element handler, such as a null List, end the whole walk
            // with a message box and a log entry.
            try
            {
                // Each element has its own try block, so one failing element, including its
                // subtree, does not stop its siblings.
                for (int tvcountForChildNode = 0; tvcountForChildNode < List.Count; tvcountForChildNode++)
                {
                    XmlNode name = List[tvcountForChildNode];
                    try
                    {


                        // A text child's value is written onto ParentNode.Tag, replacing whatever
                        // object was stored there before.
                        if (name.NodeType == XmlNodeType.Text)
                        {
                            ParentNode.Tag = name.Value.ToString();

                            continue;
                        }

                        #region IF NOT EXCLUDE IN LIST
                        // Excluded elements create no file, no vault folder and no tree entry, and
                        // their descendants are not visited.
                        if (IsInExcludeList(name.Name) == false)
                        {
                            string strval = NodeVal.Tag.ToString();

                            string SheetSet = "";

                            #region if Name is SheetSet

                            if (name.Name == "AcSmSheetSet")
                            {
                                // Every handled element needs an ID attribute. Without one, the
                                // indexer returns null and the exception skips the element through
                                // the per-node handler.
                                string SheetSetId = name.Attributes["ID"].Value.ToString();
                                blnIsVault = true;
                                SheetSet = GetDisplayString(name);

                                // Unlike the save variant, the path is reset to the set's name, so
                                // the set always sits directly under WorkingFolder whatever Tag
                                // was passed in.
                                strval = SheetSet;
                                string strMainFolder = string.Empty;
                                strMainFolder = WorkingFolder + "\\" + strval;
                                if (!(Directory.Exists(strMainFolder)))
                                {
                                    Directory.CreateDirectory(strMainFolder);
                                }

                                string strXMLPath = strMainFolder + "\\" + SheetSet + ".xml";
                                string strDSTPath = strMainFolder + "\\" + SheetSet + ".dss";

                                XmlDocument doc1 = new XmlDocument();

                                // Removes AcSmSheetSet children from the caller's database element
                                // before it is copied, so doc1 holds the root's other children
                                // plus the one trimmed set appended below.
                                for (int xmlParentRootCount = 0; xmlParentRootCount < xmlParent.ChildNodes.Count; xmlParentRootCount++)
                                {
                                    XmlNode data = xmlParent.ChildNodes[xmlParentRootCount];
                                    if (data.Name.ToString() == "AcSmSheetSet")
                                    {
                                        xmlParent.RemoveChild(data);
                                    }
                                }
                                XmlNode node1 = doc1.ImportNode(xmlParent, true);
                                doc1.AppendChild(node1);
                                XmlNode filenode = name.CloneNode(true);

                                XmlNode result1 = doc1.ImportNode(filenode, true);
                                // The set is appended before it is trimmed; result1 is the same
                                // node object, so the trimming below still shows up in the saved
                                // file.
                                doc1.FirstChild.AppendChild(result1);

                                // Direct subsets and sheets are emptied in place so the set file
                                // lists members without their contents.
                                foreach (XmlNode strchildd in result1.ChildNodes)
                                {
                                    if (strchildd.Name == "AcSmSubset")
                                    {
                                        XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                        int PropertyCount = nodeCount1.Count;

                                        for (int Count = 0; Count < PropertyCount; Count++)
                                        {
                                            XmlNode data = nodeCount1[0];

                                            strchildd.RemoveChild(data);
                                        }
                                    }
                                    else if (strchildd.Name == "AcSmSheet")
                                    {
                                        XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                        int PropertyCount = nodeCount1.Count;

                                        for (int Count = 0; Count < PropertyCount; Count++)
                                        {
                                            XmlNode data = nodeCount1[0];
                                            strchildd.RemoveChild(data);
                                        }
                                    }
                                }

                                XmlDeclaration xmlDeclaration1 = doc1.CreateXmlDeclaration("1.0", null, null);
                                xmlDeclaration1.Encoding = "UTF-8";
                                XmlElement root1 = doc1.DocumentElement;
                                doc1.InsertBefore(xmlDeclaration1, root1);
                                doc1.Save(strXMLPath);
                                byte[] strArray = File.ReadAllBytes(strXMLPath);

                                ClassDSTXML cls1 = new ClassDSTXML();
                                // The set's binary .dss goes beside its XML in WorkingFolder\<set
                                // name>.
                                cls1.XMLtoDSS(strXMLPath, strDSTPath);

                                // Creates a vault folder named after the set under ParentFolderID.
                                // Its Id and FullName become the target for the set file and for
                                // everything recursed below it.
                                ACET.Folder obj = vaultIntegration.AddNewFolder(SheetSet, ParentFolderID);
                                // BeginUpdate/EndUpdate bracket the change so the control redraws
                                // once per added node.
                                advTreeForVault.BeginUpdate();
                                // advTreeNodeVault is a form field reused for each new node, so it
                                // always holds the last node created, not this call's node.
                                advTreeNodeVault = new DevComponents.AdvTree.Node();
                                advTreeNodeVault.Text = SheetSet;
                                clsHierarchyItem Child = new clsHierarchyItem();
                                Child.FileName = strDSTPath;
                                Child.FolderID = obj.Id;
                                Child.TargetPath = obj.FullName;
                                Child.UniqueID = SheetSetId;
                                // The hierarchy item on the node Tag is what ProcessNodes uploads:
                                // the local file path, target folder id and path, and the element
                                // ID.
                                advTreeNodeVault.Tag = Child;

                                // Sheet set nodes go at the top level of advTreeForVault, not
                                // under ParentNode. The returned index is used to find the node
                                // again for the recursive call.
                                int nodeIndex = advTreeForVault.Nodes.Add(advTreeNodeVault);
                                advTreeForVault.EndUpdate();
                                // Only this branch tolerates a null ParentItem. The sheet and
                                // subset branches add to ParentItem._children without a check, so
                                // they need the non-null Child that recursive calls pass.
                                if (ParentItem != null)
                                {
                                    ParentItem._children.Add(Child); // Adding Children subles
                                }


                                // Children recurse with the new folder both as their parent folder
                                // and as DrawingFolder. Drawing entries of every sheet under this
                                // set, however deeply nested in subsets, therefore target the
                                // set's vault folder.
                                if (name.ChildNodes.Count > 0)
                                {
                                    System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                    node.Tag = strval;
                                    GenerateTreeForVaultCheckIn(name.ChildNodes, advTreeForVault.Nodes[nodeIndex], obj.Id, Child, null, node, WorkingFolder, obj);
                                }

                            }

                            #endregion

                            #region if Name is Sheets

                            else if (name.Name == "AcSmSheet")
                            {
                                // The sheet's ID attribute becomes the UniqueID of its hierarchy
                                // item.
                                string SheetID = name.Attributes["ID"].Value.ToString();

                                string strSHTFileName = GetNodeFileName(name);

                                string strMainFolder = string.Empty;
                                // strval is the parent's path and is not extended with the sheet
                                // name, so the sheet files are written into the parent's folder.
                                strMainFolder = WorkingFolder + "\\" + strval;

                                if (!(Directory.Exists(strMainFolder)))
                                {
                                    Directory.CreateDirectory(strMainFolder);
                                }

                                string strXMLPath = strMainFolder + "\\" + strSHTFileName + ".xml";
                                string strSHTPath = strMainFolder + "\\" + strSHTFileName + ".dsh";

                                XmlDocument xmldmt = new XmlDocument();
                                XmlNode newchild = name.CloneNode(true);

                                xmldmt.LoadXml(newchild.OuterXml);

                                name.FirstChild.Name.ToString();
                                string strFileName = string.Empty;
                                string strRelative_FileName = string.Empty;

                                // Searches the sheet's layout reference for the drawing's local
                                // path, checking FileName, Relative_FileName and Unc_FileName
                                // props in document order. Each match overwrites strFileName, and
                                // the first one that exists on disk ends the inner loop. If none
                                // exists, the last candidate seen remains.
                                foreach (XmlNode strchild in name) // This for checking files ex. properties with attribute "FileName" or "Relative_FileName" Value and Unc_FileName
                                {
                                    if (strchild.Name.ToString() == "AcSmAcDbLayoutReference")
                                        {
                                            foreach (XmlNode strchildd in strchild)
                                            {
                                                // Any AcSmProp without a propname attribute throws
                                                // here, and the whole sheet is skipped by the
                                                // per-node handler.
                                                if (strchildd.Name == "AcSmProp" && strchildd.Attributes["propname"].Value == "FileName")
                                                {
                                                    strFileName = strchildd.InnerText.ToString();

                                                    //Logic to find the file in local path
                                                    if (File.Exists(strFileName) == true)
                                                        {
                                                            break;
                                                        }
                                                    }


                                                if (strchildd.Name == "AcSmProp" && strchildd.Attributes["propname"].Value == "Relative_FileName")
                                                {
                                                    strFileName = strchildd.InnerText.ToString();
                                                    string strRelFileName = strFileName;
                                                    // A leading ".\" is dropped before the name is
                                                    // appended to the form field strdstPath. For
                                                    // example, ".\Dwg\S01.dwg" with strdstPath
                                                    // "C:\Work\" is tried as "C:\Work\Dwg\S01.dwg".
                                                    // Plain concatenation means strdstPath needs its
                                                    // trailing backslash.
                                                    if (strRelFileName.StartsWith(".\\"))
                                                    {
                                                        strRelFileName = strRelFileName.Remove(0, 2);
                                                    }

                                                    // The joined path replaces the relative text only if
                                                    // that file exists; otherwise the raw relative text
                                                    // is kept for the existence check that follows.
                                                    if (File.Exists(strdstPath + strRelFileName))
                                                    {
                                                        strFileName = strdstPath + strRelFileName;
                                                    }
                                                    //Logic to find the file in local path
                                                    if (File.Exists(strFileName) == true)
                                                        {
                                                            break;
                                                        }
                                                    }

                                                if (strchildd.Name == "AcSmProp" && strchildd.Attributes["propname"].Value == "Unc_FileName")
                                                {
                                                    strFileName = strchildd.InnerText.ToString();

                                                    //Logic to find the file in local path
                                                    if (File.Exists(strFileName) == true)
                                                        {
                                                            break;
                                                        }
                                                    }
                                            }
                                        }

                                    // The ID of the AcSmSheetViews element is stored in
                                    // strRelative_FileName and later becomes the drawing entry's
                                    // UniqueID.
                                    if (strchild.Name.ToString() == "AcSmSheetViews")
                                    {
                                        strRelative_FileName = strchild.Attributes["ID"].Value.ToString();
                                    }
                                }

                                // Empties nested subset and sheet children of the clone, the same
                                // trimming as the other branches.
                                foreach (XmlNode strchildd in newchild.ChildNodes)
                                {
                                    if (strchildd.Name == "AcSmSubset")
                                    {
                                        XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                        int PropertyCount = nodeCount1.Count;

                                        for (int Count = 0; Count < PropertyCount; Count++)
                                        {
                                            XmlNode data = nodeCount1[0];

                                            strchildd.RemoveChild(data);
                                        }
                                    }
                                    else if (strchildd.Name == "AcSmSheet")
                                    {
                                        XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                        int PropertyCount = nodeCount1.Count;

                                        for (int Count = 0; Count < PropertyCount; Count++)
                                        {
                                            XmlNode data = nodeCount1[0];
                                            strchildd.RemoveChild(data);
                                        }
                                    }
                                }

                                XmlDeclaration xmlDeclaration1 = xmldmt.CreateXmlDeclaration("1.0", null, null);
                                xmlDeclaration1.Encoding = "UTF-8";
                                XmlElement root1 = xmldmt.DocumentElement;
                                xmldmt.InsertBefore(xmlDeclaration1, root1);
                                xmldmt.Save(strXMLPath);
                                byte[] strArray = File.ReadAllBytes(strXMLPath);

                                ClassDSTXML cls2 = new ClassDSTXML();
                                // The sheet's binary .dsh goes beside its XML in the parent's
                                // folder.
                                cls2.XMLtoDSS(strXMLPath, strSHTPath);
                                // The condition holds for any child count, so every sheet reaching
                                // this point gets a tree node and hierarchy entries.
                                if (name.ChildNodes.Count >=0)
                                {
                                    // No folder is created for a sheet. It is placed in the
                                    // existing parent folder, which is looked up by id to get its
                                    // Id and FullName.
                                    ACET.Folder obj = vaultIntegration.GetFoldersById(ParentFolderID);
                                    advTreeForVault.BeginUpdate();
                                    advTreeNodeVault = new DevComponents.AdvTree.Node();
                                    advTreeNodeVault.Text = strSHTFileName;
                                    clsHierarchyItem Child;

                                    Child = new clsHierarchyItem();
                                    Child.FileName = strSHTPath;
                                    Child.FolderID = obj.Id;
                                    Child.TargetPath = obj.FullName;
                                    Child.UniqueID = SheetID;
                                    advTreeNodeVault.Tag = Child;

                                    // The sheet node is added under ParentNode, the node of the
                                    // enclosing subset or set.
                                    int nodeIndex0 = ParentNode.Nodes.Add(advTreeNodeVault);
                                    advTreeForVault.EndUpdate();
                                    ParentItem._children.Add(Child); // Adding Children subles
                                    // A second entry is created for the drawing found above. It
                                    // targets DrawingFolder, is added to ParentItem._children, and
                                    // becomes a sibling node under ParentNode, so the drawing is
                                    // uploaded alongside the sheet file.
                                    clsHierarchyItem DrawingChild = new clsHierarchyItem();
                                    DrawingChild.FileName = strFileName;

                                    DrawingChild.FolderID = DrawingFolder.Id;
                                    DrawingChild.TargetPath = DrawingFolder.FullName;
                                    DrawingChild.UniqueID = strRelative_FileName;
                                    ParentItem._children.Add(DrawingChild); // Adding Children subles

                                    advTreeNodeVault = new DevComponents.AdvTree.Node();
                                    advTreeNodeVault.Tag = DrawingChild;
                                    advTreeNodeVault.Text = strFileName;
                                    ParentNode.Nodes.Add(advTreeNodeVault);


                                    // Sheets without child nodes stop here. Otherwise recursion
                                    // runs under advTreeNodeVault, which at this point is the
                                    // drawing node created just above.
                                    if (name.ChildNodes.Count == 0)
                                    {
                                        continue;
                                    }

                                    System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                    // The path is extended with the sheet name before recursing,
                                    // so anything nested under the sheet writes into a folder
                                    // named after it.
                                    strval = strval + "\\" + strSHTFileName;
                                    node.Tag = strval;

                                    GenerateTreeForVaultCheckIn(name.ChildNodes, advTreeNodeVault, obj.Id, Child, null, node, WorkingFolder, DrawingFolder);

                                }
                                }

                            #endregion

                            #region if Name is Subset

                            else if (name.Name == "AcSmSubset")
                            {
                                // The subset's ID attribute becomes the UniqueID of its hierarchy
                                // item.
                                string SubsetId = name.Attributes["ID"].Value.ToString();
                                string SubsetSTRNAm = GetDisplayString(name);

                                string strMainFolder = string.Empty;
                                // The subset's files are written into its parent's folder; only
                                // its children use a folder named after the subset.
                                strMainFolder = WorkingFolder + "\\" + strval;
                                if (!(Directory.Exists(strMainFolder)))
                                {
                                    Directory.CreateDirectory(strMainFolder);
                                }
                                string strXMLPath = strMainFolder + "\\" + SubsetSTRNAm + ".xml";
                                string strSBSPath = strMainFolder + "\\" + SubsetSTRNAm + ".dsu";

                                XmlDocument xmldmt = new XmlDocument();
                                XmlNode newchild = name.CloneNode(true);

                                xmldmt.LoadXml(newchild.OuterXml);

                                // Here the trimming runs on the loaded document itself, so the
                                // saved subset XML has its nested subsets and sheets emptied.
                                foreach (XmlNode strchildd in xmldmt.DocumentElement.ChildNodes)
                                {
                                    if (strchildd.Name == "AcSmSubset")
                                    {
                                        XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                        int PropertyCount = nodeCount1.Count;

                                        for (int Count = 0; Count < PropertyCount; Count++)
                                    {
                                            XmlNode data = nodeCount1[0];

                                            strchildd.RemoveChild(data);
                                        }
                                    }
                                    else if (strchildd.Name == "AcSmSheet")
                                    {
                                        XmlNodeList nodeCount1 = strchildd.ChildNodes;
                                        int PropertyCount = nodeCount1.Count;

                                        for (int Count = 0; Count < PropertyCount; Count++)
                                        {
                                            XmlNode data = nodeCount1[0];
                                            strchildd.RemoveChild(data);
                                        }
                                    }
                                }

                                XmlDeclaration xmlDeclaration1 = xmldmt.CreateXmlDeclaration("1.0", null, null);
                                xmlDeclaration1.Encoding = "UTF-8";
                                XmlElement root1 = xmldmt.DocumentElement;
                                xmldmt.InsertBefore(xmlDeclaration1, root1);
                                xmldmt.Save(strXMLPath);

                                byte[] strArray = File.ReadAllBytes(strXMLPath);

                                ClassDSTXML cls2 = new ClassDSTXML();
                                // The subset's binary .dsu goes beside its XML.
                                cls2.XMLtoDSS(strXMLPath, strSBSPath);

                                if (name.ChildNodes.Count >= 0)
                                {
                                    // Each subset gets its own vault folder, created under the
                                    // parent's folder and named by the subset's display string.
                                    ACET.Folder obj = vaultIntegration.AddNewFolder(SubsetSTRNAm, ParentFolderID);
                                        advTreeForVault.BeginUpdate();
                                        advTreeNodeVault = new DevComponents.AdvTree.Node();
                                        advTreeNodeVault.Text = SubsetSTRNAm;
                                        clsHierarchyItem Child = new clsHierarchyItem();
                                        Child.FileName = strSBSPath;
                                        Child.FolderID = obj.Id;
                                        Child.TargetPath = obj.FullName;
                                        Child.UniqueID = SubsetId;
                                        advTreeNodeVault.Tag = Child;

                                        // The subset node goes under ParentNode, and its item is
                                        // registered in ParentItem._children, which must be
                                        // non-null.
                                        int nodeIndex = ParentNode.Nodes.Add(advTreeNodeVault);
                                        advTreeForVault.EndUpdate();
                                        ParentItem._children.Add(Child); // Adding Children subles


                                        // An empty subset keeps its folder and node but does not
                                        // recurse.
                                        if (name.ChildNodes.Count == 0)
                                        {
                                            continue;
                                        }

                                        System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                                strval = strval + "\\" + SubsetSTRNAm;
                                node.Tag = strval;

                                // Children get this subset's folder id, so nested sheets land in
                                // it, while DrawingFolder passes through unchanged from the set
                                // level.
                                GenerateTreeForVaultCheckIn(name.ChildNodes, advTreeNodeVault, obj.Id, Child, null, node, WorkingFolder, DrawingFolder);
                                }


                            }

                            #endregion

                        } // If not exculde in list
                        #endregion

                    }
                    catch (Exception ex)
                    {
                        string msg4 = ex.ToString();
                        // Logs the failing element only; the loop continues with the next sibling.
                        ClsLogError.TrackAutoChart("SSMPropEditor->GenerateTreeForVaultCheckIn(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");

                    }
                }

            }
            catch (Exception ex)
            {
                // Reports a failure of the whole walk to the user and logs it.
                MessageBoxEx.Show(ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"));
                ClsLogError.TrackAutoChart("SSMPropEditor->GenerateTreeForVaultCheckIn(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }

        }

        /// <summary>
        /// Uploads the AdvTree entries built by GenerateTreeForVaultCheckIn, depth first: each
        /// node's children are uploaded before the node itself. Each node calls Upload on its
        /// hierarchy item with that item's FolderID. Results from nested calls are discarded, so
        /// the return value is the file from the last successful top-level upload, or null if none
        /// succeeded.
        /// </summary>
        private ACET.File ProcessNodes(DevComponents.AdvTree.NodeCollection nodes)
        {
            ACET.File fileSentToVault = null;
            try
            {
                foreach (DevComponents.AdvTree.Node n in nodes)
                {
                    // Recursing first means files deeper in the tree reach the vault before their
                    // parent's file.
                    ProcessNodes(n.Nodes);
                    // A Tag that is not a clsHierarchyItem gives null, and the following call then
                    // throws. The handler logs it and stops the remaining siblings at this level.
                    clsHierarchyItem Class = n.Tag as clsHierarchyItem;

                    fileSentToVault = Class.Upload(Class.FolderID);
                }
            }
            catch (Exception ex)
            {
                ClsLogError.TrackAutoChart("SSMPropEditor->ProcessNodes(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");
            }
            // After a failure, this still returns whatever file was last assigned before the
            // exception.
            return fileSentToVault;
        }

        /// <summary>
        /// Deletes .dbl files in strPath and in its direct subdirectories only, one level deep. A
        /// missing folder or a locked file stops the rest of the cleanup and shows the error.
        /// </summary>
        public void ClearTempFiles(string strPath)
        {
            try
            {

                string[] strTsks = Directory.GetFiles(strPath, "*.dbl");
                foreach (string strItem in strTsks)
                {
                    System.IO.File.Delete(strItem);
                }

                DirectoryInfo strDir = new DirectoryInfo(strPath);
                foreach (DirectoryInfo strSubDir in strDir.GetDirectories())
                {
                    foreach (FileInfo tskFile in strSubDir.GetFiles("*.dbl"))
                    {
                        System.IO.File.Delete(tskFile.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxEx.Show("Error Occured:ClearTempFiles():" + ex.ToString(), m_ResourceManager.GetString("SSMPropEditor"));
                ClsLogError.TrackAutoChart("SSMPropEditor->GenerateTreeForVaultCheckIn(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");

            }
        }

        #endregion

        #region All Actions I.e. check in, refreah, memergefrm vault

        /// <summary>
        /// Refreshes the checked-out sheet set from the vault. It resolves the vault folder of
        /// currentDSSFile, maps it to the local working folder, and then fetches either each
        /// tracked sub-file or just the master file. Afterwards it either copies the browsed file
        /// into the working folder and refreshes the checked-out list (when
        /// clsVaultIntegration.blnIsNewFile is set), or reloads the downloaded master through
        /// ReLoadDownloadedFile.
        /// </summary>
        public void RefreshFromVault()
        {
            ACET.File selectedFile = currentDSSFile;
            // TopRootFile is set before the null check, so a null currentDSSFile also clears it
            // before returning.
            clsVaultIntegration.TopRootFile = selectedFile;
            if (selectedFile == null)
                return;
            try
            {
                // The folder is found from the file's master id; its FullName is mapped under
                // strVaultCheckOutRootPath to get the local path used by every later step.
                ACET.Folder obj = vaultIntegration.GetFolderByMasterID(selectedFile.MasterId);

                strVaultCheckOutCurrentPath = string.Empty;
                //find working folder
                strVaultCheckOutCurrentPath = vaultIntegration.getWorkingFolder(obj.FullName, strVaultCheckOutRootPath);

                // The static flag is reset before the vault calls below.
                clsVaultIntegration.blnIsRootFileUpdated = false;
                bool bIsKeepCheckOut = chkKeepCheckOut.Checked;
                // With tracked tree items, the master is split and saved first, and then each
                // item's UniqueId is looked up relative to the master file.
                if (lstTreeTagItems.Count > 0)
                {
                    ACET.File MasterFile = currentDSSFile;
                    SplitAndSave(MasterFile);
                    ACET.File parentFile;
                    // dstPath stays empty for every lookup in this loop.
                    string dstPath = string.Empty;
                    for (int i = 0; i < lstTreeTagItems.Count; i++)
                    {
                        TreeTagItem tagData = new TreeTagItem();
                        tagData = lstTreeTagItems[i];
                        vaultIntegration.FindSubFileUsingParentFile(MasterFile, tagData.UniqueId, "RefreshFromVault", strVaultCheckOutRootPath, strVaultCheckOutCurrentPath, bIsKeepCheckOut, dstPath);
                    }
                }
                else
                {
                    //otherwise just refresh the master file
                    vaultIntegration.RefreshFromVault(strVaultCheckOutRootPath, currentDSSFile.MasterId, currentDSSFile.Name, strVaultCheckOutCurrentPath, currentDSSFile);
                }

                // blnIsNewFile is read from clsVaultIntegration after the refresh calls above have
                // run.
                if (clsVaultIntegration.blnIsNewFile == true)
                {
                    string newSH5NetFile = strVaultCheckOutCurrentPath + "\\" + Path.GetFileName(strBrowsedFiledPath);

                    // The copy is skipped if a directory has that name, or if both paths resolve
                    // to the same file (compared in full and case-insensitively). Without that
                    // check, deleting the target would delete the source. For example,
                    // C:\WF\Plant\Plant.dst and c:\wf\plant\Plant.dst count as the same file.
                    if (!Directory.Exists(newSH5NetFile) && !string.Equals(Path.GetFullPath(newSH5NetFile), Path.GetFullPath(strBrowsedFiledPath), StringComparison.OrdinalIgnoreCase))
                    {
                        if (File.Exists(newSH5NetFile))
                        {
                            File.Delete(newSH5NetFile);
                        }

                        File.Copy(strBrowsedFiledPath, newSH5NetFile);
                        // From here on the form works on the copy in the working folder.
                        strBrowsedFiledPath = newSH5NetFile;
                    }

                    getListOfCheckOutFile(strVaultCheckOutCurrentPath);
                    DeleteSubXmlFile();
                }
                else
                {
                    // An existing master is reloaded from the downloaded file instead.
                    ReLoadDownloadedFile(selectedFile);
                }

            }
            catch (Exception ex)
            {
                // The error text shows message, stack trace and source, and the same details are
                // logged.
                MessageBoxEx.Show(ex.Message.ToString() + Environment.NewLine + ex.StackTrace.ToString() + Environment.NewLine + ex.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"),
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->RefreshFromVault(): ", ex.Source + " ==> " + ex.Message + " ==> " + ex.StackTrace + " ==> " + "END ");

            }
        }

        /// <summary>
        /// Rebuilds and reopens the downloaded master. It closes the open sheet, gets XML from the
        /// .dst (reusing an existing .xml), and merges the database's children with the checked-out
        /// files. It then writes the result back to the .dst through XMLtoDST and reloads it. Both
        /// paths replace ".dss" in the vault name: Plant.dss gives Plant.xml and Plant.dst.
        /// </summary>
        private void ReLoadDownloadedFile(ACET.File selectedFile)
        {
            string strConvertError = string.Empty;
            object sender = new object();
            EventArgs e = new EventArgs();
            try
            {
                // The menu handler is called directly with placeholder sender and args to close
                // the current sheet before its file is overwritten.
                closeSheetToolStripMenuItem_Click(sender, e);

                XmlDocument strXMLDoc = new XmlDocument();
                string strXMLpath = strVaultCheckOutCurrentPath + "\\" + selectedFile.Name.Replace(".dss", ".xml");
                string strDsfPath = strVaultCheckOutCurrentPath + "\\" + selectedFile.Name.Replace(".dss", ".dst");

                ClassDSTXML cls = new ClassDSTXML();
                // An XML file already in the working folder is reused; otherwise it is produced
                // from the .dst.
                if (strXMLpath != string.Empty && !File.Exists(strXMLpath))
                {
                    //Convert binary data of file to xml
                    cls.DSTtoXML(strDsfPath, strXMLpath);
                }
                strXMLDoc.Load(strXMLpath);
                // The checked-out list is rebuilt from the working folder before merging, so
                // MergeNodes sees the current files.
                lstCheckOutFile.Clear();
                getListOfCheckOutFile(strVaultCheckOutCurrentPath);
                // The XML must have an AcSmDatabase root; otherwise nodeDatabase is null and the
                // next line throws into the handler.
                XmlNode nodeDatabase = strXMLDoc.SelectSingleNode("AcSmDatabase");

                XmlNodeList nodeList2 = MergeNodes(nodeDatabase.ChildNodes, strVaultCheckOutCurrentPath);

                // Merged results are matched by position: the count-th merged node's inner XML
                // replaces the count-th child of the database element.
                for (int count = 0; count < nodeList2.Count; count++)
                {
                    nodeDatabase.ChildNodes[count].InnerXml = nodeList2[count].InnerXml;
                }

                // Writes the merged XML over the same file, in UTF-8 without added indentation,
                // before it is converted back.
                using (XmlTextWriter xtw = new XmlTextWriter(strXMLpath, null))
                {
                    xtw.Formatting = Formatting.None;

                    strXMLDoc.Save(xtw);
                }

                //Convert xml file to original + updated binary data and save with original data

                ClassDSTXML cls1 = new ClassDSTXML();

                string strdstPath1 = strVaultCheckOutCurrentPath + "\\" + selectedFile.Name.Replace(".dss", ".dst");
                setAttributesToFile(strdstPath1);
                // XMLtoDST returns error text. The reload happens only when that text equals
                // string.Empty; otherwise it is appended to the resource error message.
                strConvertError = cls1.XMLtoDST(strXMLpath, strdstPath1);
                if (strConvertError == string.Empty)
                {//Once successfuly saved a temp file, launch the dss file for PropManager use.
                    if (File.Exists(strXMLpath))
                    {
                        // The intermediate XML is removed after a successful conversion, so the
                        // next reload converts from the .dst again.
                        File.Delete(strXMLpath);
                    }

                    DeleteSubXmlFile();
                    strBrowsedFiledPath = strdstPath1;

                    // A read-only flag is cleared so the reloaded .dst can be written again.
                    if (File.Exists(strBrowsedFiledPath) && (File.GetAttributes(strBrowsedFiledPath) & FileAttributes.ReadOnly) > 0)
                    {
                        File.SetAttributes(strBrowsedFiledPath, FileAttributes.Normal);
                    }

                    EventArgs dss = new EventArgs();
                    object _sender = new object();
                    // LoadFile receives placeholder sender and args, just like the close call
                    // above.
                    LoadFile(true, _sender, dss);

                    // The checked-out flag is cleared once the file is reloaded.
                    clsVaultIntegration.blnIsCheckedOut = false;
                    HideProgress();
                }
                else
                {
                    // The progress display is hidden on the success, conversion-failure and
                    // exception paths alike.
                    HideProgress();
                    MessageBoxEx.Show(m_ResourceManager.GetString("ErrorOccuredconvertDst") + strConvertError, m_ResourceManager.GetString("SSMPropEditor"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (Exception em)
            {
                HideProgress();
                MessageBoxEx.Show(em.Message.ToString() + Environment.NewLine + em.StackTrace.ToString() + Environment.NewLine + em.Source.ToString(), m_ResourceManager.GetString("SSMPropEditor"),
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                ClsLogError.TrackAutoChart("SSMPropEditor->ReLoadDownloadedFile(): ", em.Source + " ==> " + em.Message + " ==> " + em.StackTrace + " ==> " + "END ");

            }
        }

        #endregion

        #region  All setting and getting of variables. General Functions. Used for submethods
        /// <summary>
        /// Returns all find-and-replace state to its starting values: empty strings, false flags,
        /// fresh collections, and -1 for "no index". iGrdIndexes is overwritten element by element
        /// rather than reallocated, so it must already exist and keeps its length.
        /// </summary>
        void resetFindandReplaceVariables()
        {
            gridName = string.Empty;
            gRowIndex = 0;
            bWordFound = false;
            bIsNodeChanged = false;
            bIsSearchFound = false;

            // New collections are created instead of cleared, so any old reference held elsewhere
            // keeps its previous contents.
            arlFindReplSelectedSheetIds = new ArrayList();
            arlFindReplSelectedSheetNodes = new ArrayList();
            strFindReplCurrentNode = string.Empty;
            strFindReplCurrentSheetId = string.Empty;
            strOldFindKey = string.Empty;
            strFindKeyMemory = string.Empty;
            strReplaceKeyMemory = string.Empty;
            // -1 marks that no node has been found yet.
            iFoundNodeIndex = -1;


            nodeColSelectedFindRepl = new NodeCollection();
            strSelectedLst = new List<string>();
            strSelectedCellNameLst = new List<string>();
            // Every grid index slot is set to -1 in place.
            for (int i = 0; i < iGrdIndexes.Length; i++)
            {
                iGrdIndexes[i] = -1;
            }
        }
        #endregion

    }
}
