/*
 * Drives the program's Vault jobs through its main form on the Ui thread, with each Fact wrapped
 * in Ui.Run. Start builds a new store and a new sample set and shows the form. LogIn,
 * SetWorkingFolder, Upload and OpenFromVault follow in that order, and Opened chains them. Each
 * helper queues work on Ui.OnModal before clicking the handler that opens a dialog, so the dialog
 * is filled rather than cancelled. Loaded waits for the background load a job starts. Assertions
 * read the store's index.xml and stored versions, and the working-folder copies after ClassDSTXML
 * turns them into XML text.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Microsoft.Win32;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Library;
using Xceed.Grid;
using Xunit;
using File = System.IO.File;

namespace AutoCADAutomation.Tests
{
    // The Vault jobs, each from its control, against a store made for the test in a temp
    // folder: <root>/Server/Vault, found through SSM_VAULT_STORE. The steps through
    // clsVaultIntegration (log in, add, check out, change, check in, refresh) are the
    // paths these jobs take.
    public class VaultJobTests
    {
        /// <summary>
        /// Start sets store and dst, and SetWorkingFolder sets work, so VaultDir, Entry, Local and
        /// OpenDst only work after those calls in the same test.
        /// </summary>
        string store, work, dst;

        /// <summary>
        /// The store's Vault root. Start creates its Projects and Archive folders, and its
        /// bookkeeping (index.xml, versions) lives in the .vault folder under it.
        /// </summary>
        string VaultDir => Path.Combine(store, "Server", "Vault");

        /// <summary>
        /// The status label follows the selected tree node, which is why the tests select the set's
        /// root node before reading it.
        /// </summary>
        static LabelItem Status(SSMPropEditor form) => (LabelItem)Ui.Get(form, "lblSelectedVaultFileStatusValue");

        // The store's record of a file (index.xml), by name.
        XElement Entry(string name) =>
            XDocument.Load(Path.Combine(VaultDir, ".vault", "index.xml")).Root.Elements("file").Single(f => (string)f.Attribute("name") == name);

        // A fresh store with the folders Projects and Archive, a fresh sample beside its drawings, and the
        // program started without a file.
        SSMPropEditor Start()
        {
            // Ui.TempDir returns a new random folder on each call, so a test never sees another
            // test's store or files.
            store = Ui.TempDir();
            Directory.CreateDirectory(Path.Combine(store, "Server", "Vault", "Projects"));
            Directory.CreateDirectory(Path.Combine(store, "Server", "Vault", "Archive"));
            // The variable is process-wide, so each Start must set it again to point the program
            // at this test's store before any login.
            Environment.SetEnvironmentVariable("SSM_VAULT_STORE", store);
            string dir = Ui.TempDir();
            dst = SampleSet.MakeDst(dir);
            // Each drawing file holds just its own name as text, which is enough to be uploaded
            // beside the set; FirstCheckIn looks for A-101.dwg in the store.
            foreach (var d in new[] { "A-101", "A-102", "S-201", "S-202" }) File.WriteAllText(Path.Combine(dir, d + ".dwg"), d);
            // Ui.Run clears Answers, FileNames, Buttons and OnModal after a test but not Shown, so
            // messages from earlier tests are dropped here.
            Ui.Shown.Clear();
            Ui.Answers.Clear();
            Program.argument = "";
            // The backup is made without asking, as in SampleSet.Open: the load asks from a worker thread.
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\FENROTOR World\SSMPropEditor\BackupCanBeCreated", "bCanBeCreated", 1);
            var form = new SSMPropEditor();
            // Showing the form lets its handlers and the dialogs they open run on the Ui thread's
            // message loop, where Ui's timer can answer them.
            form.Show();
            // A program start has these statics at their defaults; the tests share one process.
            Ui.Set(form, "bCheckOutAllChecked", false);
            // Otherwise a set opened from the store in an earlier test would still count as the
            // current store file.
            clsVaultIntegration.RootFile = null;
            return form;
        }

        // Fills the login dialog and clicks its button, as the user would.
        static Action<Form> Login(string vault, bool windows = false, string loginFile = null) => f =>
        {
            // With a login file given, the dialog uses it as its save location and Remember Me is
            // ticked, so the login is written there.
            if (loginFile != null)
            {
                Ui.Set(f, "LoginFile", loginFile);
                ((CheckBoxX)Ui.Get(f, "chkRememberMe")).Checked = true;
            }
            ((Control)Ui.Get(f, "txtVaultServerName")).Text = "Server";
            ((Control)Ui.Get(f, "txtVaultName")).Text = vault;
            // With Windows credentials ticked, the user name and password boxes are left empty.
            if (windows) ((CheckBoxX)Ui.Get(f, "chkUseWindowsCredentails")).Checked = true;
            else
            {
                ((Control)Ui.Get(f, "txtVaultUserName")).Text = "tester";
                ((Control)Ui.Get(f, "txtVaultPassword")).Text = "secret";
            }
            // Ui.Click calls the handler by name with the dialog as sender, the same as clicking
            // OK.
            Ui.Click(f, "btnVaultTestOk_Click");
        };

        static void LogIn(SSMPropEditor form, string vault = "Vault", bool windows = false, string loginFile = null)
        {
            // Queued before the click because the click opens the dialog modally; Ui's timer then
            // hands that dialog this work. Queued any later, the dialog would get Cancel.
            Ui.OnModal.Enqueue(Login(vault, windows, loginFile));
            Ui.Click(form, "btnLogin_Click");
        }

        // Set Working Folder: Mono's folder dialog browses only under its root: the path is handed to the dialog
        // and OK given, as a pick in its tree does.
        void SetWorkingFolder(SSMPropEditor form)
        {
            // Each call makes a new working folder, which Local and the registry check rely on.
            work = Ui.TempDir();
            Ui.OnModal.Enqueue(f =>
            {
                ((FolderBrowserDialog)Ui.Get(f, "owner")).SelectedPath = work;
                // Setting DialogResult on the modal form closes it with OK, so the job reads the
                // path set just above.
                f.DialogResult = DialogResult.OK;
            });
            Ui.Click(form, "sideNavSetWorkingFolder_Click");
        }

        // Opens the set through Open (A1): the name typed in the file dialog, then its Open button.
        void OpenDst(SSMPropEditor form)
        {
            // This work fills the Open file dialog that btnOpenQAT_Click shows.
            Ui.OnModal.Enqueue(f =>
            {
                // The file name box is taken to be the combo box that is still empty when the
                // dialog opens.
                f.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = dst;
                f.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            });
            Loaded(form, "btnOpenQAT_Click");
            Assert.Equal(dst, (string)Ui.Get(form, "strBrowsedFiledPath"));
            // regOK is forced true and EnableApplyButtons called, so the buttons that method
            // governs are enabled for the jobs that follow.
            Ui.Set(form, "regOK", true);
            Ui.Call(form, "EnableApplyButtons");
        }

        // First upload: Check In on a set not from the store asks for the store folder.
        void Upload(SSMPropEditor form, string folder = "Projects")
        {
            OpenDst(form);
            Ui.OnModal.Enqueue(f =>
            {
                // The tree's first root holds the store's top folders, so Single fails if the
                // named folder is missing or appears twice.
                var tree = (AdvTree)Ui.Get(f, "advTvVaultFolders");
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<Node>().Single(n => n.Text == folder);
                Ui.Click(f, "btnOK_Click");
            });
            // Check In on a set that did not come from the store opens the folder dialog that the
            // work queued above answers.
            Ui.Click(form, "btnVaultCheckIn_Click");
        }

        // A set logged in, uploaded, and opened from the store into the working folder.
        SSMPropEditor Opened(bool checkOutAll = false)
        {
            // Order matters: the upload needs a login and a working folder, and the open needs the
            // uploaded set.
            var form = Start();
            LogIn(form);
            SetWorkingFolder(form);
            Upload(form);
            OpenFromVault(form, checkOutAll);
            return form;
        }

        void OpenFromVault(SSMPropEditor form, bool checkOutAll)
        {
            ((CheckBoxItem)Ui.Get(form, "chkCheckOutAll")).Checked = checkOutAll;
            // Setting Checked from code does not run the handler here, so it is called directly
            // before the open.
            Ui.Call(form, "chkCheckOutAll_CheckedChanged", form, null);
            Ui.OnModal.Enqueue(f =>
            {
                var tree = (AdvTree)Ui.Get(f, "advTvVaultFolders");
                // The path is root, then Projects, then its first child (the Sample folder the
                // upload made), then Sample.dss.
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<Node>().Single(n => n.Text == "Projects").Nodes[0].Nodes.Cast<Node>().Single(n => n.Text == "Sample.dss");
                Ui.Click(f, "btnOpen_Click");
            });
            Loaded(form, "sideNavOpenFromVault_Click");
            // The load replaces the tree, so its new root is selected and the status label shows
            // the set's state.
            SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
        }

        // Runs the job's handler and waits until the load of the set it starts (LoadFile, which runs
        // on after the handler returns) is done: a new tree, and the status a finished load shows.
        static void Loaded(SSMPropEditor form, string handler)
        {
            // The old root is kept so the wait below can tell a new tree from the one already
            // shown.
            var tree = SampleSet.Tree(form);
            var root = tree.Nodes.Count > 0 ? tree.Nodes[0] : null;
            var status = (BaseItem)Ui.Get(form, "labelStatus");
            // Cleared first so a success message left by an earlier load cannot end the wait
            // early.
            status.Text = "";
            Ui.Click(form, handler);
            Ui.WaitFor(() => status.Text == "DST file loaded successfully!" && tree.Nodes.Count > 0 && tree.Nodes[0] != root);
        }

        /// <summary>
        /// The working copy mirrors the store folder Projects/Sample under the working folder, for
        /// example work/Projects/Sample/Sample.dst.
        /// </summary>
        string Local(string name) => Path.Combine(work, "Projects", "Sample", name);

        static string Read(string file)
        {
            // A new folder on each call keeps one read from overwriting another's XML.
            string xml = Path.Combine(Ui.TempDir(), "read.xml");
            new ClassDSTXML().DSTtoXML(file, xml);
            return File.ReadAllText(xml);
        }

        /// <summary>
        /// Selects sheet A-101 and waits up to 10 seconds for its property grid; row 2 must be
        /// Description, whose value cell 1 the callers edit.
        /// </summary>
        static GridControl SelectSheet(SSMPropEditor form)
        {
            SampleSet.Tree(form).SelectedNode = SampleSet.Find(form, "A-101 - Ground Floor Plan");
            var grid = (GridControl)Ui.Get(form, "gridControl1");
            Ui.WaitFor(() => grid.DataRows.Count > 2, 10);
            Assert.Equal("Description", grid.DataRows[2].Cells[0].Value);
            return grid;
        }

        [Fact]
        public void LogIn_EnablesTheVaultCommands_AndRemembersTheLoginWithItsPasswordProtected()
        {
            Ui.Run(() =>
            {
                var form = Start();
                string dat = Path.Combine(Ui.TempDir(), "VaultLogin.dat");
                // A login file in a temp folder gives each run a fresh file to check.
                LogIn(form, loginFile: dat);
                Assert.True(clsVaultIntegration.blnIsVaultConnected);
                Assert.True(((ButtonItem)Ui.Get(form, "btnVaultCheckOut")).Enabled);
                Assert.False(((ButtonItem)Ui.Get(form, "btnLogin")).Enabled);
                // DPAPI works under Mono (a key kept under the user's home): the file holds no
                // plain password, and the next dialog reads it back.
                Assert.DoesNotContain("secret", File.ReadAllText(dat));
                // The second dialog is never shown: its Load handler is called by hand so it reads
                // the file named in LoginFile.
                var again = new frmVaultLogin();
                Ui.Set(again, "LoginFile", dat);
                Ui.Call(again, "frmVaultLogin_Load", again, EventArgs.Empty);
                Assert.Equal("secret", ((Control)Ui.Get(again, "txtVaultPassword")).Text);
                Assert.Equal("Vault", ((Control)Ui.Get(again, "txtVaultName")).Text);
                again.Dispose();
                form.Dispose();
            });
        }

        [Fact]
        public void LogOut_DisablesTheVaultCommands()
        {
            Ui.Run(() =>
            {
                var form = Start();
                // Logs in with Windows credentials, so logout is checked after that kind of login
                // too.
                LogIn(form, windows: true);
                Assert.True(clsVaultIntegration.blnIsVaultConnected);
                Ui.Click(form, "btnVaultLogout_Click");
                Assert.False(clsVaultIntegration.blnIsVaultConnected);
                Assert.False(((ButtonItem)Ui.Get(form, "btnVaultCheckIn")).Enabled);
                Assert.True(((ButtonItem)Ui.Get(form, "btnLogin")).Enabled);
                form.Dispose();
            });
        }

        [Fact]
        public void SetWorkingFolder_IsKeptInTheRegistry()
        {
            Ui.Run(() =>
            {
                var form = Start();
                SetWorkingFolder(form);
                // The working folder is read back straight from the current user's registry key.
                var key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\FENROTOR World\SSMPropEditor\Vault");
                Assert.Equal(work, key.GetValue("strWorkingFilePath"));
                form.Dispose();
            });
        }

        [Fact]
        public void FirstCheckIn_UploadsTheSetAsItsPiecesInTheirFolders()
        {
            Ui.Run(() =>
            {
                var form = Start();
                LogIn(form);
                SetWorkingFolder(form);
                Upload(form);
                // The set is uploaded under the chosen folder in a folder named after it, with
                // each subset in its own subfolder.
                string set = Path.Combine(VaultDir, "Projects", "Sample");
                Assert.True(File.Exists(Path.Combine(set, "Sample.dss")));
                Assert.True(File.Exists(Path.Combine(set, "Architectural", "Architectural.dsu")));
                Assert.True(File.Exists(Path.Combine(set, "Structural", "S-202 Roof Framing.dsh")));
                Assert.True(File.Exists(Path.Combine(set, "A-101.dwg")));
                Assert.Contains("Ground floor", Read(Path.Combine(set, "Architectural", "A-101 Ground Floor Plan.dsh")));
                // The set links its subsets, a subset its sheets and their drawings.
                Assert.Equal(new[] { "Architectural.dsu", "Structural.dsu" },
                    Entry("Sample.dss").Element("version").Elements("assoc").Select(a => Path.GetFileName((string)a.Attribute("expectedPath"))).OrderBy(n => n));
                // Architectural holds two sheets, A-101 and A-102, each linked with its drawing,
                // which gives 2 + 2 = 4 links.
                Assert.Equal(4, Entry("Architectural.dsu").Element("version").Elements("assoc").Count());

                // A new set opened after a set from the store was closed is uploaded as new too.
                OpenFromVault(form, checkOutAll: false);
                // Closing the set from the store before opening the local one again is the case
                // where check-in must treat it as new.
                Ui.Click(form, "sideNavCloseSheet_Click");
                // Archive is picked this time, so the second upload lands apart from the first one
                // under Projects.
                Upload(form, "Archive");
                Assert.True(File.Exists(Path.Combine(VaultDir, "Archive", "Sample", "Sample.dss")));
                SampleSet.Close(form);
            }, 300);
        }

        [Fact]
        public void OpenFromVault_MakesTheSetInTheWorkingFolder_CheckedOutOnlyWithCheckOutAll()
        {
            Ui.Run(() =>
            {
                var form = Opened();
                // The program's path may use backslashes while Local builds it with '/', so
                // separators are unified before comparing.
                Assert.Equal(Local("Sample.dst"), ((string)Ui.Get(form, "strBrowsedFiledPath")).Replace('\\', '/'));
                var doc = SampleSet.Xml(Local("Sample.dst"));
                Assert.Equal(4, doc.SelectNodes("//AcSmSheet").Count);
                Assert.Equal("Ground floor", doc.SelectSingleNode("//AcSmSheet[AcSmProp='A-101']/AcSmProp[@propname='Desc']").InnerText);
                Assert.True(File.Exists(Local("VaultConfig.xml")));
                // The pieces' folders are listed without a failure (paths with either separator).
                Assert.DoesNotContain(Ui.Shown, m => m.Contains("Length cannot be less than zero"));
                // Without Check Out All the open leaves no checkedOutBy attribute, so the set
                // stays checked in.
                Assert.Null(Entry("Sample.dss").Attribute("checkedOutBy"));
                Assert.Equal("Checked In", Status(form).Text);

                OpenFromVault(form, checkOutAll: true);
                Assert.Equal("tester", (string)Entry("Sample.dss").Attribute("checkedOutBy"));
                Assert.Equal("tester", (string)Entry("A-101.dwg").Attribute("checkedOutBy"));
                Assert.Equal("Checked Out", Status(form).Text);
                SampleSet.Close(form);
            }, 300);
        }

        [Fact]
        public void CheckOut_ChecksTheSetOutToTheUser()
        {
            Ui.Run(() =>
            {
                var form = Opened();
                // A check-out reloads the set, so the tree is new afterwards and its root must be
                // selected again.
                Loaded(form, "btnVaultCheckOut_Click");
                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                Assert.Equal("tester", (string)Entry("Sample.dss").Attribute("checkedOutBy"));
                Assert.Equal("tester", (string)Entry("A-101 Ground Floor Plan.dsh").Attribute("checkedOutBy"));
                Assert.Equal("Checked Out", Status(form).Text);
                Assert.Contains(Ui.Shown, s => s.Contains("Checked Out Successfully"));
                SampleSet.Close(form);
            }, 300);
        }

        [Fact]
        public void CheckIn_StoresTheEditAsANewVersion_AndEndsTheCheckOut()
        {
            Ui.Run(() =>
            {
                var form = Opened(checkOutAll: true);
                // The Description value is edited in the grid, and Apply writes it to the local
                // set before check-in.
                SelectSheet(form).DataRows[2].Cells[1].Value = "Edited floor";
                Ui.Click(form, "btnApply_Click");
                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                Loaded(form, "btnVaultCheckIn_Click");
                var sheet = Entry("A-101 Ground Floor Plan.dsh");
                // The upload made version 1 and this check-in made version 2.
                Assert.Equal(new[] { "1", "2" }, sheet.Elements("version").Select(v => (string)v.Attribute("num")));
                // Each stored version is a file named by its id under .vault/versions, and the
                // last one holds the edit.
                Assert.Contains("Edited floor", Read(Path.Combine(VaultDir, ".vault", "versions", (string)sheet.Elements("version").Last().Attribute("id"))));
                Assert.Null(Entry("Sample.dss").Attribute("checkedOutBy"));
                SampleSet.Tree(form).SelectedNode = SampleSet.Tree(form).Nodes[0];
                Assert.Equal("Checked In", Status(form).Text);
                // The local copy is reloaded after check-in and still holds the edit.
                Assert.Contains("Edited floor", Read(Local("Sample.dst")));
                SampleSet.Close(form);
            }, 300);
        }

        [Fact]
        public void Refresh_BringsAnotherUsersCheckIn_IntoTheWorkingFolder()
        {
            Ui.Run(() =>
            {
                var form = Opened();
                // Another user on another machine checks in a new version of a sheet.
                var other = ConnectionManager.LogIn("Server", "Vault", "other", "", 0, null).Connection;
                var docs = other.WebServiceManager.DocumentService;
                var folder = docs.GetFoldersByParentId(docs.GetFolderRoot().Id, true).Single(f => f.FullName == "$/Projects/Sample/Architectural");
                var file = docs.GetLatestFilesByFolderId(folder.Id, false).Single(f => f.Name == "A-101 Ground Floor Plan.dsh");
                docs.CheckoutFile(file.Id, CheckoutFileOptions.Master, "elsewhere", "", "", out ByteArray ticket);
                string dir = Ui.TempDir(), xml = Path.Combine(dir, "sheet.xml"), dsh = Path.Combine(dir, file.Name);
                // The store's copy is read as XML, its text is changed, and XMLtoDSS writes it
                // back as a sheet file for the check-in below.
                File.WriteAllText(xml, Read(Path.Combine(VaultDir, "Projects", "Sample", "Architectural", file.Name)).Replace("Ground floor", "Other floor"));
                new ClassDSTXML().XMLtoDSS(xml, dsh);
                other.FileManager.CheckinFile(new FileIteration(other, file), "", false, null, null, true, null, FileClassification.None, false, new FilePathAbsolute(new FileInfo(dsh)));

                // The refresh reloads the set, so the other user's text should appear in the
                // working copy.
                Loaded(form, "btnRefreshVault_Click");
                Assert.Contains("Other floor", Read(Local("Sample.dst")));
                Assert.Contains(Ui.Shown, s => s.Contains("Refreshed files from Vault"));

                // A set not opened from the store has nothing to refresh: "Please wait..." goes again,
                // and no Vault operation is left in progress.
                OpenDst(form);
                // The set just opened came from disk and not from the store, so this refresh has
                // nothing to fetch.
                Ui.Click(form, "btnRefreshVault_Click");
                Assert.False(((Form)Ui.Get(form, "progressAlert")).Visible);
                Assert.False((bool)Ui.Get(form, "IsVaultOperationProgress"));
                SampleSet.Close(form);
            }, 300);
        }

        [Fact]
        public void EditingACheckedInSet_AsksToCheckOut_YesChecksItOut()
        {
            Ui.Run(() =>
            {
                var form = Opened();
                var grid = SelectSheet(form);
                Assert.Equal("Checked In", Status(form).Text);
                // The first edit is declined, so the store must show no check-out afterwards.
                Ui.OnModal.Enqueue(f => Ui.Click(f, "btnNo_Click"));
                grid.DataRows[2].Cells[1].Value = "Declined edit";
                Assert.Null(Entry("Sample.dss").Attribute("checkedOutBy"));
                // The second edit is accepted, which checks the set out to the logged-in user.
                Ui.OnModal.Enqueue(f => Ui.Click(f, "btnYes_Click"));
                grid.DataRows[2].Cells[1].Value = "Accepted edit";
                Assert.Equal("tester", (string)Entry("Sample.dss").Attribute("checkedOutBy"));
                Assert.Equal("Checked Out", Status(form).Text);
                SampleSet.Close(form);
            }, 300);
        }

        [Fact]
        public void ErrorPaths_WrongVault_UnreadableSavedPassword_FileCheckedOutElsewhere_CheckInOfACheckedInSet()
        {
            Ui.Run(() =>
            {
                var form = Start();
                // The store has no vault by this name, so the login fails and Login stays enabled.
                LogIn(form, vault: "NoSuchVault");
                Assert.False(clsVaultIntegration.blnIsVaultConnected);
                Assert.True(((ButtonItem)Ui.Get(form, "btnLogin")).Enabled);
                Assert.Contains(Ui.Shown, s => s.Contains("'NoSuchVault' does not exist"));

                // A saved password another user protected cannot be read: the stored text stays.
                string dat = Path.Combine(Ui.TempDir(), "VaultLogin.dat");
                using (var w = new BinaryWriter(File.Create(dat)))
                    foreach (var v in new[] { "tester", Convert.ToBase64String(new byte[64]), "Vault", "Server", "Vault" }) w.Write(v);
                var dialog = new frmVaultLogin();
                Ui.Set(dialog, "LoginFile", dat);
                Ui.Call(dialog, "frmVaultLogin_Load", dialog, EventArgs.Empty);
                Assert.Equal("tester", ((Control)Ui.Get(dialog, "txtVaultUserName")).Text);
                // When unprotecting fails, the dialog shows the stored password text unchanged.
                Assert.Equal(Convert.ToBase64String(new byte[64]), ((Control)Ui.Get(dialog, "txtVaultPassword")).Text);
                dialog.Dispose();
                form.Dispose();

                form = Opened();
                Ui.Shown.Clear();
                // The set was opened without a check-out, so check-in refuses and the store keeps
                // a single version.
                Ui.Click(form, "btnVaultCheckIn_Click");
                Assert.Contains(Ui.Shown, s => s.Contains("Check out the selected file before checking it in"));
                Assert.Single(Entry("Sample.dss").Elements("version"));

                var index = XDocument.Load(Path.Combine(VaultDir, ".vault", "index.xml"));
                var root = index.Root.Elements("file").Single(f => (string)f.Attribute("name") == "Sample.dss");
                // Writing the index directly makes the set look checked out by another user on
                // another machine.
                root.SetAttributeValue("checkedOutBy", "other");
                root.SetAttributeValue("checkedOutMachine", "elsewhere");
                index.Save(Path.Combine(VaultDir, ".vault", "index.xml"));
                // Opened again so the program reads the changed check-out state from the store.
                OpenFromVault(form, checkOutAll: false);
                Ui.Shown.Clear();
                Ui.Click(form, "btnVaultCheckOut_Click");
                Assert.Contains(Ui.Shown, s => s.Contains("already checked out"));
                // The failed check-out leaves the other user's check-out in place.
                Assert.Equal("other", (string)Entry("Sample.dss").Attribute("checkedOutBy"));
                SampleSet.Close(form);
            }, 300);
        }
    }
}
