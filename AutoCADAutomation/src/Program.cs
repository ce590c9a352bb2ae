/*
 * Joins the command-line arguments into one space-separated string in the static field argument,
 * then runs the SSMPropEditor form. Any exception that escapes the message loop is shown in a
 * message box instead of ending the process unhandled.
 */
using System;
using System.Windows.Forms;
using AutoCADAutomation;
using DevComponents.DotNetBar;
using System.Reflection;
using System.Resources;

namespace AutoCADAutomation
{
    static class Program
    {
        private static System.Resources.ResourceManager m_ResourceManager = new System.Resources.ResourceManager("AutoCADAutomation.Localization", System.Reflection.Assembly.GetExecutingAssembly());
        public static string argument = string.Empty;
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            foreach (string argmt in args)
            {
                argument = argument + argmt + ' ';
            }

            // Each argument is followed by a space, so Trim removes the last one. With no
            // arguments the value stays empty, and the arguments { "a", "b" } give "a b".
            argument = argument.Trim();

            try
            {
                Application.Run(new SSMPropEditor());
            }
            catch (System.Exception exception) 
            {
                MessageBoxEx.Show(exception.Message, "FENROTOR SSMPropEditor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }

}
