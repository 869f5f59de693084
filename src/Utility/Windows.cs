/*
 * Reads and moves the desktop icons by sending list-view messages to the desktop's SysListView32
 * window, which is found by walking down from the Progman window through SHELLDLL_DefView. Because
 * those messages must point at memory in the list view's own process, GetDesktopIcons opens that
 * process, allocates a buffer there, has the list view write into it and copies the results back.
 * SetDesktopIcons first reads the current icons the same way to learn each name's index, then
 * sends one position message per matched icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using MelvaNor.TurboXPTools.Extensions;

namespace MelvaNor.TurboXPTools.Utility
{
    /// <summary>
    /// Reads and moves the desktop's icons. The desktop is a list view in Explorer's process, so
    /// its messages work through a buffer allocated in that process.
    /// </summary>
    public static class Windows
    {
        #region Native

        private const uint LVM_GETITEMCOUNT = 0x1004;
        private const uint LVM_SETITEMPOSITION = 0x100F;
        private const uint LVM_GETITEMPOSITION = 0x1010;
        private const uint LVM_GETITEMTEXT = 0x102D;
        private const uint PROCESS_VM_OPERATION = 0x0008;
        private const uint PROCESS_VM_READ = 0x0010;
        private const uint PROCESS_VM_WRITE = 0x0020;
        private const uint MEM_COMMIT = 0x1000;
        private const uint MEM_RELEASE = 0x8000;
        private const uint PAGE_READWRITE = 0x04;
        /// <summary>
        /// The buffer is split in two: the LVITEM goes at offset 0 and the item text at offset
        /// TEXT_SIZE, so the struct must fit in the first 512 bytes.
        /// </summary>
        private const int BUFFER_SIZE = 1024;
        private const int TEXT_SIZE = 512;

        /// <summary>
        /// Sequential layout is needed because the list view reads this struct's raw bytes; only
        /// the fields up to cchTextMax are declared.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LVITEM
        {
            public uint mask;
            public int iItem;
            public int iSubItem;
            public uint state;
            public uint stateMask;
            public IntPtr pszText;
            public int cchTextMax;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindowEx(IntPtr parent, IntPtr childAfter, string className, string windowName);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr window, uint message, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr window, out uint processId);

        [DllImport("kernel32.dll")]
        private static extern IntPtr OpenProcess(uint access, bool inheritHandle, uint processId);

        [DllImport("kernel32.dll")]
        private static extern IntPtr VirtualAllocEx(IntPtr process, IntPtr address, IntPtr size, uint allocationType, uint protect);

        [DllImport("kernel32.dll")]
        private static extern bool VirtualFreeEx(IntPtr process, IntPtr address, IntPtr size, uint freeType);

        [DllImport("kernel32.dll")]
        private static extern bool ReadProcessMemory(IntPtr process, IntPtr address, byte[] buffer, IntPtr size, out IntPtr read);

        [DllImport("kernel32.dll")]
        private static extern bool WriteProcessMemory(IntPtr process, IntPtr address, ref LVITEM buffer, IntPtr size, out IntPtr written);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        #endregion

        private static IntPtr GetDesktopListView()
        {
            IntPtr progman = FindWindow("Progman", null);
            IntPtr defView = FindWindowEx(progman, IntPtr.Zero, "SHELLDLL_DefView", null);
            return FindWindowEx(defView, IntPtr.Zero, "SysListView32", null);
        }

        /// <summary>
        /// One icon per desktop item with its index, name and position; empty when there is no
        /// desktop list view.
        /// </summary>
        public static List<DesktopIcon> GetDesktopIcons()
        {
            return GetDesktopIcons(GetDesktopListView());
        }

        private static List<DesktopIcon> GetDesktopIcons(IntPtr listView)
        {
            var icons = new List<DesktopIcon>();
            if (listView == IntPtr.Zero)
            {
                return icons;
            }
            uint processId;
            // Gets the id of the process that owns the list view window, so its memory can be
            // opened.
            GetWindowThreadProcessId(listView, out processId);
            IntPtr process = OpenProcess(PROCESS_VM_OPERATION | PROCESS_VM_READ | PROCESS_VM_WRITE, false, processId);
            // The buffer lives in the list view's process, so the pointers passed in the messages
            // below are valid there.
            IntPtr buffer = VirtualAllocEx(process, IntPtr.Zero, (IntPtr)BUFFER_SIZE, MEM_COMMIT, PAGE_READWRITE);
            try
            {
                // The item sits at the start of the buffer, its text in the second half.
                var item = new LVITEM { pszText = buffer + TEXT_SIZE, cchTextMax = TEXT_SIZE };
                var bytes = new byte[TEXT_SIZE];
                IntPtr done;
                int count = SendMessage(listView, LVM_GETITEMCOUNT, IntPtr.Zero, IntPtr.Zero).ToInt32();
                for (int index = 0; index < count; index++)
                {
                    // LVM_GETITEMPOSITION writes a point at the buffer's start: X as a 32-bit int
                    // at byte 0 and Y at byte 4, hence the 8-byte read.
                    SendMessage(listView, LVM_GETITEMPOSITION, (IntPtr)index, buffer);
                    ReadProcessMemory(process, buffer, bytes, (IntPtr)8, out done);
                    var icon = new DesktopIcon { Index = index, X = BitConverter.ToInt32(bytes, 0), Y = BitConverter.ToInt32(bytes, 4) };

                    // The item is written again on each pass because the position just written at
                    // the buffer's start overlaps the item's first fields.
                    WriteProcessMemory(process, buffer, ref item, (IntPtr)Marshal.SizeOf(item), out done);
                    // The result is the number of characters copied, which is then used as the
                    // byte count to decode.
                    int length = SendMessage(listView, LVM_GETITEMTEXT, (IntPtr)index, buffer).ToInt32();
                    // Reads from the second half of the buffer, where pszText points.
                    ReadProcessMemory(process, item.pszText, bytes, (IntPtr)TEXT_SIZE, out done);
                    icon.Name = Encoding.Default.GetString(bytes, 0, length).RemoveEscapeCharacters();
                    icons.Add(icon);
                }
            }
            finally
            {
                // Runs even if the loop throws; MEM_RELEASE frees the whole allocation and needs a
                // size of zero.
                VirtualFreeEx(process, buffer, IntPtr.Zero, MEM_RELEASE);
                CloseHandle(process);
            }
            return icons;
        }

        /// <summary>
        /// Moves each icon on the desktop that has the name of a saved icon to that icon's
        /// position; saved icons no longer on the desktop are skipped, others stay where they are.
        /// </summary>
        public static void SetDesktopIcons(List<DesktopIcon> icons)
        {
            // Saved icons carry no Index, so they are matched by name to the icons there now.
            IntPtr listView = GetDesktopListView();
            List<DesktopIcon> current = GetDesktopIcons(listView);
            foreach (var icon in icons)
            {
                // Only the first current icon with a given name is matched, so saved icons that
                // share a name all move that one icon, and the last one wins.
                DesktopIcon match = current.FirstOrDefault(c => c.Name == icon.Name);
                if (match != null)
                {
                    // The message takes X in the low 16 bits and Y in the high 16 bits; for X =
                    // 100 and Y = 200, 200 << 16 = 13107200, OR 100 gives 13107300.
                    int position = (icon.Y << 16) | (icon.X & 0xFFFF);
                    // The index comes from the fresh read, not from the saved icon.
                    SendMessage(listView, LVM_SETITEMPOSITION, (IntPtr)match.Index, (IntPtr)position);
                }
            }
        }
    }
}
