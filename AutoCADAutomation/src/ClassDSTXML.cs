/*
 * Converts files by passing every byte through a fixed 256-entry substitution table. DSTtoXML
 * replaces each byte b with Lookup[b]. XMLtoDST and XMLtoDSS reverse this by searching the table
 * for the index that holds the byte. Each conversion reads the whole source into memory, rewrites
 * the array in place and writes the target, after checkFileAttributes has cleared the target's
 * read-only flag. Each conversion returns an empty string on success and a message otherwise.
 */
using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace AutoCADAutomation
{
    class ClassDSTXML
    {
        #region Lookup Byte Array

        /// <summary>
        /// Indexed by the source byte value (0 to 255), so every input byte is a valid index for
        /// the forward mapping.
        /// </summary>
        private Byte[] Lookup = { 140, 139, 142, 141, 136, 135, 138, 137, 132, 131, 134, 133, 128, 127, 130, 129,
                                  124, 123, 126, 125, 120, 119, 122, 121, 116, 115, 118, 117, 112, 111, 114, 113,
                                  172, 171, 174, 173, 168, 167, 170, 169, 164, 163, 166, 165, 160, 159, 162, 161,
                                  156, 155, 158, 157, 152, 151, 154, 153, 148, 147, 150, 149, 144, 143, 146, 145,
                                  204, 203, 206, 205, 200, 199, 202, 201, 196, 195, 198, 197, 192, 191, 194, 193,
                                  188, 187, 190, 189, 184, 183, 186, 185, 180, 179, 182, 181, 176, 175, 178, 177,
                                  236, 235, 238, 237, 232, 231, 234, 233, 228, 227, 230, 229, 224, 223, 226, 225,
                                  220, 219, 222, 221, 216, 215, 218, 217, 212, 211, 214, 213, 208, 207, 210, 209,
                                  12, 11, 14, 13, 8, 7, 10, 9, 4, 3, 6, 5, 0, 255, 2, 1, 
                                  252, 251, 254, 253, 248, 247, 250, 249, 244, 243, 246, 245, 240, 239, 242, 241,
                                  44, 43, 46, 45, 40, 39, 42, 41, 36, 35, 38, 37, 32, 31, 34, 33,
                                  28, 27, 30, 29, 24, 23, 26, 25, 20, 19, 22, 21, 16, 15, 18, 17,
                                  76, 75, 78, 77, 72, 71, 74, 73, 68, 67, 70, 69, 64, 63, 66, 65,
                                  60, 59, 62, 61, 56, 55, 58, 57, 52, 51, 54, 53, 48, 47, 50, 49,
                                  108, 107, 110, 109, 104, 103, 106, 105, 100, 99, 102, 101, 96, 95, 98, 97,
                                  92, 91, 94, 93, 88, 87, 90, 89, 84, 83, 86, 85, 80, 79, 82, 81 };

        #endregion

        public string DSTtoXML(string sDST, string sXML)
        {
            try
            {
                // Runs before the path checks, so a read-only target is unlocked even when the
                // call then returns an error message.
                checkFileAttributes(sXML);
                if (sDST == sXML) return "The files must be different";
                if (!File.Exists(sDST)) return sDST + " does not exist";
                if (File.Exists(sXML))
                {
                    File.Delete(sXML);
                }
                byte[] btaFile = File.ReadAllBytes(sDST);
                for (var i = 0; i < btaFile.Length; i++)
                {
                    // The array is changed in place; for example, a byte 0 becomes whatever
                    // Lookup[0] holds.
                    btaFile[i] = Lookup[btaFile[i]];
                }
                File.WriteAllBytes(sXML, btaFile);
            }
            catch (Exception ex)
            {
                // I/O failures come back as the message text instead of propagating, so callers
                // must treat any non-empty result as an error.
                return ex.Message;
            }

            return string.Empty;
        }

        public string XMLtoDST(string sXML, string sDST)
        {
            try
            {

                if (sDST == sXML) return "The files must be different";
                if (!File.Exists(sXML)) return sXML + " does not exist";
                checkFileAttributes(sDST);
                byte[] btaFile = File.ReadAllBytes(sXML);

                for (int i = 0; i <= btaFile.Length - 1; i++)
                {
                    int J;
                    int istat = 0;
                    // Linear search from index 0: the first matching entry's index replaces the
                    // byte. If no entry matches, istat reaches 256, the loop ends and the byte
                    // stays as it was.
                    do
                    {
                        if (Lookup[istat] == btaFile[i])
                        {
                            btaFile[i] = (byte)istat;
                            break;
                        }
                        istat = istat + 1;
                        J = 255;
                    } while (istat <= J);
                }
                // WriteAllBytes overwrites an existing target, so unlike DSTtoXML no delete
                // happens first.
                File.WriteAllBytes(sDST, btaFile);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Performs the same reverse mapping as XMLtoDST, writing the result to the given target
        /// path.
        /// </summary>
        public string XMLtoDSS(string sXML, string sDSS)
        {
            try
            {

                if (sDSS == sXML) return "The files must be different";
                if (!File.Exists(sXML)) return sXML + " does not exist";
                checkFileAttributes(sDSS);
                byte[] btaFile = File.ReadAllBytes(sXML);

                for (int i = 0; i <= btaFile.Length - 1; i++)
                {
                    int J;
                    int istat = 0;
                    do
                    {
                        if (Lookup[istat] == btaFile[i])
                        {
                            btaFile[i] = (byte)istat;
                            break;
                        }
                        istat = istat + 1;
                        J = 255;
                    } while (istat <= J);
                }
                File.WriteAllBytes(sDSS, btaFile);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }

            return string.Empty;
        }

        /// <summary>
        /// Clears the read-only flag of an existing file so it can be deleted or overwritten. A
        /// path that does not exist is left alone.
        /// </summary>
        public static void checkFileAttributes(string strFilePath)
        {
            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(strFilePath);

                if (fileInfo.Exists && (fileInfo.IsReadOnly == true))
                {
                    fileInfo.IsReadOnly = false;
                }
            }
            catch(Exception ex)
            {
                // The error is shown in a message box titled with the localized SSMPropEditor
                // string and is not rethrown, so the calling conversion carries on and may fail
                // later when it writes.
                ResourceManager _rm = new ResourceManager("AutoCADAutomation.Localization", Assembly.GetExecutingAssembly());
                MessageBoxEx.Show(ex.ToString(), _rm.GetString("SSMPropEditor"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
