// Stand-in for the CAD host's command library (JTBW_AutoCAD.Commands, called elsewhere as
// PELREDEX_AutoCAD.Commands). The host is not rebuilt here: block names are read only from a
// drawing saved as DXF text; any other file gives an empty list.
using System;
using System.Collections.Generic;
using System.IO;

namespace JTBW_AutoCAD
{
    public static class Commands
    {
        /// <summary>
        /// Returns the names of the BLOCK entries in the BLOCKS section of a DXF text file, in file
        /// order (group code 0 "BLOCK", then the name under group code 2). A missing file, a binary
        /// drawing or a file that is not DXF text gives an empty list.
        /// </summary>
        public static List<string> GetBlockDefinitions(string drawingPath)
        {
            List<string> blocks = new List<string>();
            if (string.IsNullOrEmpty(drawingPath) || !File.Exists(drawingPath))
            {
                return blocks;
            }
            string[] lines;
            try
            {
                lines = File.ReadAllLines(drawingPath);
            }
            catch (IOException)
            {
                return blocks;
            }
            catch (UnauthorizedAccessException)
            {
                return blocks;
            }

            // A DXF file is a list of pairs: a group code line, then a value line.
            bool inBlocks = false;
            bool inBlock = false;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                string code = lines[i].Trim();
                string value = lines[i + 1].Trim();
                if (code == "0")
                {
                    inBlock = false;
                    if (value == "SECTION" && i + 3 < lines.Length && lines[i + 2].Trim() == "2")
                    {
                        inBlocks = lines[i + 3].Trim() == "BLOCKS";
                    }
                    else if (value == "ENDSEC")
                    {
                        inBlocks = false;
                    }
                    else if (inBlocks && value == "BLOCK")
                    {
                        inBlock = true;
                    }
                }
                else if (inBlock && code == "2")
                {
                    blocks.Add(value);
                    inBlock = false;
                }
            }
            return blocks;
        }
    }
}
