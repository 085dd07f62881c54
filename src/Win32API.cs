/*
 * Declares the user32 and shell32 calls and structures the program uses, and the EnumWindows class
 * that collects top-level windows. The caller first fills ValidClassNameList, then calls
 * RunEnumWindows. That asks Windows to call EnumWindowsProc once per top-level window, and each
 * window whose class name is listed is stored with its title, handle, normal-position rectangle
 * and show command. Sort then orders the records by title and reorders ValidData in step. Results
 * accumulate across calls until ClearData or AllClear empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace nsSELTALIAWin32API
{
    /// <summary>
    /// ShowWindow／WINDOWPLACEMENT.showCmd の値（Win32 の SW_ 定数）
    /// データファイルには数値で保存される
    /// </summary>
    public enum ShowWindowCommands : int
    {
        /// <summary>
        /// Some names share a number (ShowNormal and Normal are 1, ShowMaximized and Maximize are
        /// 3), so turning a stored number back into a name may give either.
        /// </summary>
        Hide = 0,
        ShowNormal = 1,
        Normal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        Maximize = 3,
        ShowNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActive = 7,
        ShowNA = 8,
        Restore = 9,
        ShowDefault = 10,
        ForceMinimize = 11
    }

    /// <summary>
    /// ウィンドウメッセージ定数
    /// </summary>
    public static class WMsgs
    {
        /// <summary>
        /// Posted, not sent, to ask a window to close.
        /// </summary>
        public const uint WM_CLOSE = 0x0010;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// ウィンドウの表示状態と通常時の位置（Win32 の WINDOWPLACEMENT と同じ並び）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct WINDOWPLACEMENT
    {
        /// <summary>
        /// Must hold the structure's size before GetWindowPlacement is called, as EnumWindowsProc
        /// does.
        /// </summary>
        public uint length;
        public uint flags;
        /// <summary>
        /// An int-based enum, so it takes the same four bytes as the Win32 UINT field and the
        /// layout stays aligned.
        /// </summary>
        public ShowWindowCommands showCmd;
        public POINT ptMinPosition;
        public POINT ptMaxPosition;
        /// <summary>
        /// The restored position, which stays valid even while the window is minimized or
        /// maximized.
        /// </summary>
        public RECT rcNormalPosition;
    }

    /// <summary>
    /// user32.dll
    /// </summary>
    public static class USER32
    {
        /// <summary>
        /// Returning true asks Windows to go on to the next window.
        /// </summary>
        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// CharSet.Auto selects the Unicode (W) entry point on current Windows, so titles in
        /// Japanese come through intact.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, ShowWindowCommands nCmdShow);

        /// <summary>
        /// Returns as soon as the message is queued, without waiting for the window to act on it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
    }

    /// <summary>
    /// shell32.dll
    /// </summary>
    public static class SHELL32
    {
        /// <summary>
        /// The returned handle is not a real handle; values above 32 mean success.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile,
            string lpParameters, string lpDirectory, ShowWindowCommands nShowCmd);
    }

    /// <summary>
    /// ウィンドウ１つ分のデータ
    /// </summary>
    public class EnumWindowsOneData
    {
        public string Name { get; private set; }
        public string ClassName { get; private set; }
        public IntPtr WindowHandle { get; private set; }
        /// <summary>
        /// 親ウィンドウのハンドル（トップレベルウィンドウと保存データでは０）
        /// </summary>
        public IntPtr ParentWindowHandle { get; private set; }
        public int Top { get; private set; }
        public int Left { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
        public ShowWindowCommands ShowCmd { get; private set; }

        /// <summary>
        /// Position arguments are in the order top, left, width, height, not the left, top order of
        /// RECT.
        /// </summary>
        public EnumWindowsOneData(string szName, string szClassName, IntPtr hWindow, IntPtr hParentWindow,
            int iTop, int iLeft, int iWidth, int iHeight, ShowWindowCommands sShowCmd)
        {
            Name = szName;
            ClassName = szClassName;
            WindowHandle = hWindow;
            ParentWindowHandle = hParentWindow;
            Top = iTop;
            Left = iLeft;
            Width = iWidth;
            Height = iHeight;
            ShowCmd = sShowCmd;
        }
    }

    /// <summary>
    /// トップレベルウィンドウの列挙と、そのリスト
    /// </summary>
    public class EnumWindows
    {
        /// <summary>
        /// Parallel to ValidData: Add, Sort and ClearData keep both lists the same length and in
        /// the same order.
        /// </summary>
        private List<EnumWindowsOneData> m_acData = new List<EnumWindowsOneData>();

        /// <summary>
        /// 各データを処理対象とするかどうか（データと同じ並び）
        /// </summary>
        public List<bool> ValidData { get; private set; }

        /// <summary>
        /// 列挙するウィンドウクラス名
        /// </summary>
        public List<string> ValidClassNameList { get; private set; }

        public string ErrorMessage { get; private set; }

        public EnumWindows()
        {
            ValidData = new List<bool>();
            ValidClassNameList = new List<string>();
            ErrorMessage = "";
        }

        public int DataCount
        {
            get { return m_acData.Count; }
        }

        public EnumWindowsOneData this[int iIndex]
        {
            // An index outside 0 to DataCount - 1 throws.
            get { return m_acData[iIndex]; }
        }

        /// <summary>
        /// データを追加する
        /// </summary>
        /// <returns>追加したデータの番号（負:失敗）</returns>
        public int Add(EnumWindowsOneData cData)
        {
            // A null record is refused, and ErrorMessage records why; -1 is returned instead of an
            // index.
            if (cData == null)
            {
                ErrorMessage = "エラー：追加するデータがありません";
                return -1;
            }
            m_acData.Add(cData);
            ValidData.Add(true);
            return m_acData.Count - 1;
        }

        /// <summary>
        /// 名前順に並べ替える（ValidData も一緒に並べ替える）
        /// </summary>
        public void Sort()
        {
            // Sorts the indexes rather than the records, then rebuilds both lists from them. For
            // example, the titles "b", "A", "a" give the order 1, 2, 0, because the ordinal
            // comparison puts upper case first. OrderBy is stable, so equal titles keep their
            // enumeration order.
            List<int> aiOrder = Enumerable.Range(0, m_acData.Count)
                .OrderBy(iIndex => m_acData[iIndex].Name, StringComparer.Ordinal).ToList();
            m_acData = aiOrder.Select(iIndex => m_acData[iIndex]).ToList();
            ValidData = aiOrder.Select(iIndex => ValidData[iIndex]).ToList();
        }

        /// <summary>
        /// データをクリアする
        /// </summary>
        public void ClearData()
        {
            m_acData.Clear();
            ValidData.Clear();
        }

        /// <summary>
        /// データ、クラス名リスト、エラーメッセージをクリアする
        /// </summary>
        public void AllClear()
        {
            ClearData();
            ValidClassNameList.Clear();
            ErrorMessage = "";
        }

        /// <summary>
        /// ValidClassNameList のクラスのトップレベルウィンドウを列挙して追加する
        /// </summary>
        /// <returns>true:成功 false:失敗（ErrorMessage に理由）</returns>
        public bool RunEnumWindows()
        {
            try
            {
                // EnumWindows calls the callback for every window before it returns, so the data
                // is complete when this method returns; records are added to any already held.
                if (USER32.EnumWindows(new USER32.EnumWindowsProc(this.EnumWindowsProc), IntPtr.Zero) == false)
                {
                    ErrorMessage = "ウィンドウの列挙に失敗しました";
                    return false;
                }
            }
            catch (Exception cErrException)
            {
                ErrorMessage = cErrException.Message;
                return false;
            }
            return true;
        }

        private bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam)
        {
            // 256 characters is the Win32 limit for a class name; the capacity is passed as the
            // buffer size.
            StringBuilder sbClassName = new StringBuilder(256);
            // The result is not checked; on failure the buffer stays empty and matches no listed
            // class unless "" is listed.
            USER32.GetClassName(hWnd, sbClassName, sbClassName.Capacity);
            if (ValidClassNameList.Contains(sbClassName.ToString()))
            {
                StringBuilder sbName = new StringBuilder(1024);
                USER32.GetWindowText(hWnd, sbName, sbName.Capacity);

                WINDOWPLACEMENT sWindowPlacement = new WINDOWPLACEMENT();
                // GetWindowPlacement requires the length to be set before the call.
                sWindowPlacement.length = (uint)Marshal.SizeOf(sWindowPlacement);
                // The result is not checked; on failure every field stays zero, giving a 0×0
                // rectangle and Hide.
                USER32.GetWindowPlacement(hWnd, ref sWindowPlacement);

                // Width and height come from the normal rectangle: left 30 and right 630 give a
                // width of 600.
                RECT sRect = sWindowPlacement.rcNormalPosition;
                // Only top-level windows come here, so the parent handle is always zero.
                Add(new EnumWindowsOneData(sbName.ToString(), sbClassName.ToString(), hWnd, IntPtr.Zero,
                    sRect.top, sRect.left, sRect.right - sRect.left, sRect.bottom - sRect.top, sWindowPlacement.showCmd));
            }
            // Always true, so every top-level window is examined.
            return true;
        }
    }
}
