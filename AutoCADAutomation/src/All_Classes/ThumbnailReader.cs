/*
 * Extracts a file's embedded preview image as a Bitmap by reading a position from a fixed place in
 * the header, jumping there to a stream table, and walking its entries of type byte, offset and
 * size. A type 2 entry gets a generated 14-byte header in front of it so Bitmap can load it, and a
 * type 6 entry is handed to Bitmap unchanged. A type 3 entry, too few entries, or no matching
 * entry all yield null. The file is opened read-only with ReadWrite sharing, so a program that has
 * it open for writing does not block the read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;

namespace AutoCADAutomation.All_Classes
{
    internal static class ThumbnailReader
    {
        /// <summary>
        /// Returns a new Bitmap owned by the caller, or null; exceptions from opening or reading
        /// the file are not caught here.
        /// </summary>
        internal static Bitmap GetBitmap(
          string fileName)
        {
            using (var myFileStream = new FileStream(
              fileName, FileMode.Open,
              FileAccess.Read, FileShare.ReadWrite))
            {
                using (var myBinaryReader
                  = new BinaryReader(myFileStream))
                {
                    // 13 bytes skip: 8 version + 4 header increment
                    myFileStream.Seek(13,
                      SeekOrigin.Begin);

                    // get stream offset from header
                    myFileStream.Seek(
                      20 + myBinaryReader.ReadInt32(),
                      SeekOrigin.Begin);

                    // get number of streams in the file
                    byte myStreamCount = myBinaryReader.ReadByte();

                    if (myStreamCount <= 1)
                    {
                        // zero or one streams found; none of them could
                        // be a preview(2) or an image(6), abort
                        return null;
                    }

                    byte myStreamType;

                    int myStreamOffset;
                    int myStreamSize;

                    // Runs once per table entry; each entry is 9 bytes, so an entry of another
                    // type is passed over just by reading on to the next one.
                    for (short i = 1; i <= myStreamCount; i++)
                    {
                        myStreamType
                          = myBinaryReader.ReadByte();
                        myStreamOffset
                          = myBinaryReader.ReadInt32();
                        myStreamSize
                          = myBinaryReader.ReadInt32();

                        // The 14 + 2 + 4 + 4 bytes read here come from the start of the data at
                        // the stream offset, before seeking back to read the whole image.
                        if (myStreamType == 2)
                        {
                            // color preview

                            myFileStream.Seek(
                              myStreamOffset,
                              SeekOrigin.Begin);

                            var temp = myBinaryReader.ReadBytes(14);

                            // The UInt16 at offset 14 sets the palette size below, and the UInt32
                            // at offset 20 is counted into the total size written to the header.
                            ushort colorcode
                              = myBinaryReader.ReadUInt16();

                            var temp2 = myBinaryReader.ReadBytes(4);

                            var offbits
                              = myBinaryReader.ReadUInt32();

                            // Seeks back so the whole stream, including the 24 bytes just read, is
                            // copied.
                            myFileStream.Seek(
                              myStreamOffset,
                              SeekOrigin.Begin);

                            byte[] preview
                              = myBinaryReader.ReadBytes(
                                myStreamSize);

                            // Values below 9 give 4 bytes times 2^value, so 8 gives 1024 and 4
                            // gives 64; 9 or more gives no palette.
                            uint palettesize
                              = (uint)(Math.Truncate(
                                colorcode < 9
                                  ? 4 * Math.Pow(2.0, colorcode)
                                  : 0.0));

                            using (var stream = new MemoryStream())
                            {
                                using (var writer = new BinaryWriter(stream))
                                {
                                    // Writes a 14-byte header: a UInt16 marker, a UInt32 total
                                    // size, two zero UInt16 fields and a UInt32 pixel-data offset
                                    // that is 54 plus the palette size.
                                    writer.Write((UInt16)19778);
                                    writer.Write(54 + palettesize + offbits);
                                    writer.Write((UInt16)0);
                                    writer.Write((UInt16)0);
                                    writer.Write(54 + palettesize);
                                    writer.Write(preview);
                                    writer.Flush();
                                    // Rewinds so Bitmap parses from the generated header.
                                    stream.Position = 0;

                                    using (var image = new Bitmap(stream))
                                    {
                                        // Copies the image so the returned Bitmap does not depend
                                        // on a stream the using blocks close.
                                        return new Bitmap(image);
                                    }
                                }
                            }
                        }
                        else if (myStreamType == 6)
                        {
                            // Type 6 is copied from its offset for its size, and Bitmap detects
                            // the format itself.
                            myFileStream.Seek(
                              myStreamOffset,
                              SeekOrigin.Begin);

                            using (var stream = new MemoryStream())
                            {
                                byte[] data
                                  = myBinaryReader.ReadBytes(myStreamSize);
                                stream.Write(data, 0, data.Length);
                                stream.Position = 0;

                                using (var image = new Bitmap(stream))
                                {
                                    return new Bitmap(image);
                                }
                            }
                        }
                        else if (myStreamType == 3)
                        {
                            // A type 3 entry ends the search, even if a later entry would match.
                            return null;
                        }
                    }
                }
            }

            return null;
        }
    }
}
