/*
 * Asks the Windows shell for a file's thumbnail. SHCreateItemFromParsingName makes a shell item
 * exposing IShellItemImageFactory, GetImage returns a GDI bitmap handle, and that handle is copied
 * into a managed Image. The handle and the COM pointer are freed in finally, and any failure gives
 * null.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace AutoCADAutomation.All_Classes
{
    internal static class ShellThumbnail
    {
        /// <summary>
        /// Matches the native SIZE layout of two 32-bit integers, passed by value to GetImage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct SIZE
        {
            public int cx;
            public int cy;
        }

        [ComImport]
        [Guid("bcc18b79-ba16-442f-80c4-8a59c30c463b")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItemImageFactory
        {
            /// <summary>
            /// Without PreserveSig, a failing HRESULT surfaces as an exception, which GetThumbnail
            /// turns into null.
            /// </summary>
            void GetImage(
                [In] SIZE size,
                [In] SIIGBF flags,
                out IntPtr phbm);
        }

        [Flags]
        private enum SIIGBF : int
        {
            SIIGBF_RESIZETOFIT = 0,
            SIIGBF_BIGGERSIZEOK = 1,
            SIIGBF_MEMORYONLY = 2,
            SIIGBF_ICONONLY = 4,
            SIIGBF_THUMBNAILONLY = 8,
            SIIGBF_INCACHEONLY = 0x10
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHCreateItemFromParsingName(
            string pszPath,
            IntPtr pbc,
            ref Guid riid,
            out IntPtr ppv);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public static Image GetThumbnail(string filePath, int size)
        {
            if (string.IsNullOrEmpty(filePath))
                return null;

            IntPtr hBitmap = IntPtr.Zero;
            IntPtr pFactory = IntPtr.Zero;

            try
            {
                Guid IID_IShellItemImageFactory = typeof(IShellItemImageFactory).GUID;

                int hr = SHCreateItemFromParsingName(
                    filePath,
                    IntPtr.Zero,
                    ref IID_IShellItemImageFactory,
                    out pFactory);

                if (hr != 0 || pFactory == IntPtr.Zero)
                    return null;

                // The runtime wrapper takes its own reference, so releasing pFactory in finally
                // still leaves the factory usable here.
                IShellItemImageFactory factory =
                    (IShellItemImageFactory)Marshal.GetObjectForIUnknown(pFactory);

                SIZE sz = new SIZE { cx = size, cy = size };
                // Thumbnail only, with no icon fallback; an image larger than requested is
                // accepted.
                SIIGBF flags = SIIGBF.SIIGBF_BIGGERSIZEOK | SIIGBF.SIIGBF_THUMBNAILONLY;

                factory.GetImage(sz, flags, out hBitmap);

                if (hBitmap == IntPtr.Zero)
                    return null;

                // FromHbitmap makes its own copy, which is why deleting hBitmap in finally does
                // not affect the returned image.
                return Image.FromHbitmap(hBitmap);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (hBitmap != IntPtr.Zero)
                    DeleteObject(hBitmap);

                if (pFactory != IntPtr.Zero)
                    Marshal.Release(pFactory);
            }
        }
    }
}
