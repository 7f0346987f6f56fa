/*
 * Loads a cursor file through the Win32 LoadCursorFromFile call and wraps the returned handle in a
 * WinForms Cursor.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;
using System.ComponentModel;

namespace Calsaria.Support
{
    public static class CursorLoader
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadCursorFromFile(string path);
        public static Cursor LoadCustomCursor(string path)
        {
            IntPtr hCurs = LoadCursorFromFile(path);
            // A zero handle means the load failed. The parameterless Win32Exception takes its code
            // and message from the last Win32 error, which SetLastError = true keeps available.
            if (hCurs == IntPtr.Zero) throw new Win32Exception();

            Cursor curs = new Cursor(hCurs);
            // Note: force the cursor to own the handle so it gets released properly
            FieldInfo fi = typeof(Cursor).GetField("ownHandle", BindingFlags.NonPublic | BindingFlags.Instance);

            fi.SetValue(curs, true);

            return curs;
        }

        
	}
}
