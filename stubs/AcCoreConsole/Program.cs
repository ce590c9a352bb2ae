// Stand-in for the CAD system's console program (accoreconsole.exe): the CAD system is a host that
// is not rebuilt here. This program takes the same arguments (/i drawing /s script), reads the
// script and checks the drawing file, so the caller's code runs. It does not open or change the
// drawing: it exits 0 when the drawing file exists and the script can be read, and nonzero with a
// message otherwise.
using System;
using System.IO;

namespace AcCoreConsole
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string strDrawing = null;
            string strScript = null;

            // Switches are read case-insensitively; each takes the argument that follows it.
            for (int i = 0; i < args.Length; i++)
            {
                string strArg = args[i].ToLowerInvariant();
                if (strArg == "/i" && i + 1 < args.Length)
                {
                    strDrawing = args[++i];
                }
                else if (strArg == "/s" && i + 1 < args.Length)
                {
                    strScript = args[++i];
                }
            }

            if (string.IsNullOrEmpty(strDrawing))
            {
                Console.WriteLine("No drawing given (/i drawing).");
                return 2;
            }

            string[] scriptLines = new string[0];
            if (!string.IsNullOrEmpty(strScript))
            {
                if (!File.Exists(strScript))
                {
                    Console.WriteLine("Script file not found: " + strScript);
                    return 3;
                }
                scriptLines = File.ReadAllLines(strScript);
            }

            if (!File.Exists(strDrawing))
            {
                Console.WriteLine("Drawing file not found: " + strDrawing);
                return 1;
            }

            Console.WriteLine("Drawing: " + strDrawing);
            foreach (string strLine in scriptLines)
            {
                Console.WriteLine("Command: " + strLine);
            }
            return 0;
        }
    }
}
