// Stand-in for the AlviRio licensing library, which no package registry serves. It always
// refuses: no licence is ever confirmed, no trial days are granted and every key is rejected.
using System;

namespace AlviRio
{
    /// <summary>
    /// Settings the program hands to License.NewLicense. They are kept and not checked further.
    /// </summary>
    public class LicenseOptions
    {
        public string iCode { get; set; }
        public string ProductName { get; set; }
        public Version ProductVersion { get; set; }
        public string SpecialKey { get; set; }
        public int TrialLimit { get; set; }
        public License.TrialMode TrialMode { get; set; }
        public string AlternativeMessage1 { get; set; }
        public bool TrialMode_UseLocalMachineRegKey { get; set; }
        public string AppPath { get; set; }
    }

    /// <summary>
    /// The licence of one product. Licensed and TrialOK return true only for a confirmed licence or
    /// a running trial; this stand-in confirms neither.
    /// </summary>
    public class License
    {
        /// <summary>How a trial is limited.</summary>
        public enum TrialMode
        {
            NumberOfDays
        }

        public static License NewLicense(LicenseOptions options, string password)
        {
            return new License();
        }

        /// <summary>Always false: no licence is ever confirmed.</summary>
        public bool Licensed(bool showMessages, bool allowActivation, bool checkMode)
        {
            return false;
        }

        /// <summary>Always false, with no days left: no trial is granted.</summary>
        public bool TrialOK(ref int remainingDays, ref bool checkMode)
        {
            remainingDays = 0;
            return false;
        }

        /// <summary>Always false: every activation key is rejected.</summary>
        public bool Activate(string key)
        {
            return false;
        }
    }
}
