using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AutoCADAutomation.Tests
{
    // Runs test code on one UI thread (under Xvfb) and answers the modal dialogs a job shows,
    // the way a user would click them.
    public static class Ui
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread thread;

        // Answers given, in order, to the modal dialogs that open; when none is left, Cancel.
        public static readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        // The caption and text of each dialog that was answered.
        public static readonly List<string> Shown = new List<string>();
        // File names, in order, typed into the file dialogs that open and confirmed with OK.
        public static readonly Queue<string> FileNames = new Queue<string>();
        // Buttons clicked, in order, in the dialogs that open (by control name), before Answers.
        public static readonly Queue<string> Buttons = new Queue<string>();
        // When set, asked first about each open dialog; true means it dealt with it (clicked in it).
        public static Func<Form, bool> Dialogs;
        // Work done on the next modal forms other than message boxes, in order, instead of an
        // answer: fill their controls and click their buttons (a form left open is answered later).
        public static readonly Queue<Action<Form>> OnModal = new Queue<Action<Form>>();
        static readonly HashSet<Form> busy = new HashSet<Form>();

        public static void Run(Action action, int timeoutSeconds = 120)
        {
            lock (queue)
            {
                if (thread == null)
                {
                    thread = new Thread(Loop) { IsBackground = true };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                }
            }
            Exception error = null;
            var done = new ManualResetEventSlim();
            queue.Add(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
                finally
                {   // what a test queued and did not use is not left for the next test
                    Answers.Clear(); FileNames.Clear(); Buttons.Clear(); OnModal.Clear(); Dialogs = null;
                    done.Set();
                }
            });
            if (!done.Wait(TimeSpan.FromSeconds(timeoutSeconds)))
                throw new TimeoutException("UI action did not finish");
            if (error is TargetInvocationException && error.InnerException != null) error = error.InnerException;
            if (error != null) throw new Exception(error.Message, error);
        }

        static void Loop()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();
            while (true)
            {
                if (queue.TryTake(out Action a, 20)) a();
                Application.DoEvents();
            }
        }

        static void AnswerDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || busy.Contains(f)) continue;
                if (Dialogs != null && Dialogs(f)) continue;
                if (OnModal.Count > 0 && f.GetType().Name != "MessageBoxForm")
                {
                    // Run from the message loop, not this tick, so that boxes it opens get answered.
                    var work = OnModal.Dequeue();
                    busy.Add(f);
                    f.BeginInvoke((Action)(() =>
                    {
                        try { work(f); }
                        catch (Exception ex) { Shown.Add("OnModal failed: " + ex); }
                        finally { busy.Remove(f); }
                    }));
                    continue;
                }
                Shown.Add(f.Text + ": " + DialogText(f));
                var owner = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic)?.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
                if (FileNames.Count > 0 && owner != null && owner.DeclaringType.IsInstanceOfType(f))
                {   // types the name into the dialog's file name box and clicks its Save/Open button
                    ((Control)Get(owner.GetValue(f), "fileNameComboBox")).Text = FileNames.Dequeue();
                    ((Button)Get(owner.GetValue(f), "openSaveButton")).PerformClick();
                    continue;
                }
                if (Buttons.Count > 0 && f.Controls.Find(Buttons.Peek(), true).FirstOrDefault() is Button button)
                {
                    Buttons.Dequeue();
                    button.PerformClick();
                    continue;
                }
                f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.Cancel;
            }
        }

        static string DialogText(Form f)
        {
            var field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null) return field.GetValue(f) as string;
            return string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
        }

        // Pumps messages until the condition holds (async work such as LoadFile finishes).
        public static void WaitFor(Func<bool> condition, int timeoutSeconds = 60)
        {
            var end = DateTime.Now.AddSeconds(timeoutSeconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not met; last dialogs: " + string.Join(" | ", Shown.Skip(Math.Max(0, Shown.Count - 3))));
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static object Get(object target, string name)
        {
            var t = target.GetType();
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            while (f == null && (t = t.BaseType) != null) f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (f != null) return f.GetValue(target);
            t = target.GetType();
            return t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(target, args);
        }

        // Calls a control's event handler the way its click would.
        public static void Click(object form, string handler) => Call(form, handler, form, EventArgs.Empty);

        public static string TempDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ssm-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(d);
            return d;
        }
    }
}
