/*
 * Declares the user32 functions, message constants and native structures used to subclass the edit
 * window and show its menu. It also holds helpers that split a packed 32-bit message parameter
 * into its two 16-bit words.
 */
using System;
using System.Runtime.InteropServices;

class Win32
{
    [DllImport("user32.dll")]
    public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);

    [DllImport("user32.dll")]
    public static extern IntPtr GetMenuItemID(IntPtr hMenu, int nPos);

    [DllImport("User32.Dll")]
    public static extern int TrackPopupMenuEx(IntPtr hMenu, uint uFlags, int x, int y, IntPtr hWnd, IntPtr ignore);

    public const int WM_KEYDOWN         = 0x100;
    public const int WM_SYSKEYDOWN = 0x104;
    public const int WM_PARENTNOTIFY    = 0x0210;
    public const int WM_RBUTTONDOWN     = 0x0204;
    public const int WM_CONTEXTMENU     = 0x007B;
    public const int WM_DRAWITEM        = 0x002B;
    public const int WM_MEASUREITEM     = 0x002C;

    /// <summary>
    /// Makes TrackPopupMenuEx return the selected command ID rather than notify the owner window.
    /// </summary>
    public const UInt32 TPM_RETURNCMD   = 0x0100;

    public const int WM_DESTROY        = 0x0002;

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }; 

    /// <summary>
    /// Sequential layout keeps field order identical to the native structure, so Marshal can copy
    /// it to and from LParam.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct DRAWITEMSTRUCT
    {
        public int      ctrlType;
        public int      ctrlID;
        public int      itemID;
        public int      itemAction;
        public int      itemState;
        public IntPtr   hwnd;
        public IntPtr   hdc;
        public RECT    rcItem;
        public IntPtr   itemData;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MEASUREITEMSTRUCT
    {
        public int ctrlType;
        public int ctrlID;
        public int itemID;
        public int itemWidth;
        public int itemHeight;
        public IntPtr itemData;
    }

    public enum ODS          
    {
        ODS_SELECTED        = 0x0001,
        ODS_FOCUS           = 0x0010
    }

    public static int HiWord(int number)
    {
        // When the sign bit is set, the arithmetic shift keeps the sign, so a high word of 0xFFFF
        // yields -1; otherwise the mask yields 0 to 65535.
        if ((number & 0x80000000) == 0x80000000)
            return (number >> 16);
        else
            return (number >> 16) & 0xffff;
    }

    public static int LoWord(int number)
    {
        // No sign extension: a low word of 0xFFFF yields 65535.
        return number & 0xffff;
    }
}
