using System;
using System.IO;
using System.Linq;
using System.Xml;
using DevComponents.AdvTree;

namespace AutoCADAutomation.Tests
{
    // The sample sheet set, turned into a .dst by the program's own XMLtoDST, opened in the main
    // form the way the program starts with a file on its command line.
    public static class SampleSet
    {
        public static string DataFile(string name) =>
            Path.Combine(Path.GetDirectoryName(typeof(SampleSet).Assembly.Location), "Data", name);

        // A fresh copy of the sample as <dir>/Sample.dst.
        public static string MakeDst(string dir = null)
        {
            dir = dir ?? Ui.TempDir();
            string dst = Path.Combine(dir, "Sample.dst");
            string err = new ClassDSTXML().XMLtoDST(DataFile("Sample.xml"), dst);
            if (err != string.Empty) throw new InvalidOperationException(err);
            return dst;
        }

        // Starts the main form with the .dst and waits for the tree. With licensed = true the test
        // puts the form in the state a licensed start leaves it (its own call, behind the check).
        // The backup is made without asking (the Options setting), because the load asks its
        // backup question from a worker thread, which the test's dialog answerer can't reach
        // reliably.
        public static SSMPropEditor Open(string dst, bool licensed = false)
        {
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\FENROTOR World\SSMPropEditor\BackupCanBeCreated", "bCanBeCreated", 1);
            Program.argument = dst;
            FreshStatics();
            var form = new SSMPropEditor();
            form.Show();
            Ui.WaitFor(() => Tree(form).Nodes.Count > 0 && (Ui.Get(form, "Doc") as XmlDocument)?.DocumentElement != null);
            Ui.WaitFor(() => !((string)Ui.Get(form, "xmlpath") ?? "").Equals(string.Empty));
            System.Windows.Forms.Application.DoEvents();
            if (licensed)
            {
                Ui.Set(form, "regOK", true);
                Ui.Call(form, "EnableApplyButtons");
            }
            return form;
        }

        // Each test stands for a new start of the program: the form's static lists of sheets and
        // the Vault flags start empty, as in a new process.
        public static void FreshStatics()
        {
            var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            ((System.Collections.IDictionary)typeof(SSMPropEditor).GetField("hsh", flags).GetValue(null)).Clear();
            foreach (string list in new[] { "arrSheetIds", "arrSheetNames" })
                ((System.Collections.IList)typeof(SSMPropEditor).GetField(list, flags).GetValue(null)).Clear();
            typeof(SSMPropEditor).GetField("blnIsVault", flags).SetValue(null, false);
            clsVaultIntegration.blnIsVaultConnected = false;
        }

        public static AdvTree Tree(SSMPropEditor form) => (AdvTree)Ui.Get(form, "advTree1");

        public static Node Find(SSMPropEditor form, string text) =>
            Tree(form).Nodes.Cast<Node>().SelectMany(All).First(n => n.Cells.Cast<Cell>().Any(c => c.Text == text) || n.Text == text);

        static System.Collections.Generic.IEnumerable<Node> All(Node n) =>
            new[] { n }.Concat(n.Nodes.Cast<Node>().SelectMany(All));

        public static XmlDocument Xml(string dst)
        {
            string xml = Path.Combine(Ui.TempDir(), "read.xml");
            new ClassDSTXML().DSTtoXML(dst, xml);
            var doc = new XmlDocument();
            doc.Load(xml);
            return doc;
        }

        public static void Close(SSMPropEditor form)
        {
            Ui.Answers.Clear();
            Ui.Answers.Enqueue(System.Windows.Forms.DialogResult.No);
            form.Dispose();
        }
    }
}
