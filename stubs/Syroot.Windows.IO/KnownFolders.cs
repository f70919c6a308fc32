// Stand-in for Syroot.Windows.IO (not served here): the one known folder that QuaveTix reads,
// written from its caller (SelectInstrumentPanel: KnownFolders.Downloads.Path).
using System;
using System.Runtime.InteropServices;

namespace Syroot.Windows.IO
{
    /// <summary>
    /// The user's known folders. Only Downloads is used.
    /// </summary>
    public static class KnownFolders
    {
        public static KnownFolder Downloads { get; } = new KnownFolder(new Guid("374DE290-123F-4565-9164-39C4925E467B"), "Downloads");
    }

    /// <summary>
    /// A known folder of the current user: Windows names its path (the user may have moved it);
    /// elsewhere it is the folder of that name under the user's home.
    /// </summary>
    public class KnownFolder
    {
        private readonly Guid id;
        private readonly string name;

        internal KnownFolder(Guid id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public string Path
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT
                    && SHGetKnownFolderPath(id, 0, IntPtr.Zero, out IntPtr pathPointer) == 0)
                {
                    try
                    {
                        return Marshal.PtrToStringUni(pathPointer);
                    }
                    finally
                    {
                        Marshal.FreeCoTaskMem(pathPointer);
                    }
                }
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), name);
            }
        }

        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath([MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, IntPtr hToken, out IntPtr pszPath);
    }
}
