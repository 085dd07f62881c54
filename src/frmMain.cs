/*
 * Lists the open folder windows of two shell window classes, saves their titles, classes,
 * positions, sizes and show states to a text data file, and reopens them later. GetWindowList
 * fills m_cEnumWindows and the grid in the same order, so grid row i + 1 and list entry i describe
 * the same window; the close, restore, minimize and maximize handlers rely on that match.
 * SaveFolders writes seven lines per window, LoadFolders reads them back into an EnumWindows list,
 * and OpenWindows opens each saved folder whose title is not already open and then applies its
 * saved placement. The data file name and the geometry of this form and its sub form persist in an
 * INI file beside the executable, read in frmMain_Load and written on closing and after the data
 * view closes. Long loops call Application.DoEvents on the UI thread so clicks, above all the stop
 * button, and repaints keep being handled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;

using nsSELTALIAWin32API;
using nsSDJINIFile;
using nsSELTALIAMath;

namespace SaveFolderWindows
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// 設定ファイル保存用の定数
        /// </summary>
        private const string INIFILENAME = "SaveFolderWindows.ini";
        /// <summary>
        /// Used by frmMain_Load only when the INI file gives no data file name; it is joined to the
        /// executable's folder to form the default path.
        /// </summary>
        private const string DEFAULT_DATAFILENAME = "SaveFolderWindows.dat";

        /// <summary>
        /// 保存データファイル名
        /// </summary>
        private string m_szDataFilename = "";

        /// <summary>
        /// 列挙オブジェクト
        /// </summary>
        private nsSELTALIAWin32API.EnumWindows m_cEnumWindows = new nsSELTALIAWin32API.EnumWindows();
        /// <summary>
        /// Holds the records read for the data view button; after loading it is handed to the sub
        /// form through its EnumWindows property.
        /// </summary>
        private nsSELTALIAWin32API.EnumWindows m_cEnumWindowsDispData = new nsSELTALIAWin32API.EnumWindows();
        /// <summary>
        /// Filled by LoadFolders when the open button is used and then passed to OpenWindows; kept
        /// apart from m_cEnumWindows so file data never replaces the list that backs the main grid.
        /// </summary>
        private nsSELTALIAWin32API.EnumWindows m_cEnumWindowsOpen = new nsSELTALIAWin32API.EnumWindows();

        /// <summary>
        /// 現在のリストのデータ数
        /// </summary>
        private int m_iDataCount;

        /// <summary>
        /// データ表示用のフォームへのオブジェクト
        /// </summary>
        private frmDispData m_frmSub;

        /// <summary>
        /// 現在のデータファイルのリストのデータ数
        /// </summary>
        private int m_iDataCountDispData;

        /// <summary>
        /// ウィンドウレストア中止フラグ
        /// </summary>
        private bool m_blStopOpenWindows;

        private List<bool> m_ablValidData = new List<bool>();

        /// <summary>
        /// ウィンドウクラス名定数
        /// </summary>
        private const string WCLASS_CABINET = "CabinetWClass";
        /// <summary>
        /// These two class names are the only ones GetWindowList asks EnumWindows to list, and
        /// OpenWindow chooses its ShellExecute verb by comparing against them.
        /// </summary>
        private const string WCLASS_EXPLORER = "ExplorerWClass";

        /// <summary>
        /// 付加名定数
        /// </summary>
        private const string EXPLORER_ADD_NAME_LAST = " - エクスプローラー";

        /// <summary>
        /// 初期化処理
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// メッセージボックス表示（通知）
        /// </summary>
        /// <param name="szMessage">表示するメッセージ</param>
        private void DispMessage(string szMessage)
        {
            // Every message helper below uses this form as owner and the product name as caption,
            // so each box is modal to the main window; they differ only in buttons, icon and
            // default button.
            MessageBox.Show(this, szMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// メッセージボックス表示（エラー）
        /// </summary>
        /// <param name="szMessage">表示するメッセージ</param>
        private void DispErrorMessage(string szMessage)
        {
            MessageBox.Show(this, szMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        /// <summary>
        /// メッセージボックス表示（はい／いいえ）（はいがデフォルト）
        /// </summary>
        /// <param name="szMessage">表示するメッセージ</param>
        /// <returns>ユーザーがクリックしたボタン</returns>
        private DialogResult DispYesNoMessageDefaultYes(string szMessage)
        {
            return MessageBox.Show(this, szMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// メッセージボックス表示（はい／いいえ）（いいえがデフォルト）
        /// </summary>
        /// <param name="szMessage">表示するメッセージ</param>
        /// <returns>ユーザーがクリックしたボタン</returns>
        private DialogResult DispYesNoMessageDefaultNo(string szMessage)
        {
            return MessageBox.Show(this, szMessage, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// メッセージボックス表示（ＯＫ／キャンセル）（ＯＫがデフォルト）
        /// </summary>
        /// <param name="szMessage">表示するメッセージ</param>
        /// <returns>ユーザーがクリックしたボタン</returns>
        private DialogResult DispOKCancelMessageDefaultOK(string szMessage)
        {
            return MessageBox.Show(this, szMessage, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// メッセージボックス表示（ＯＫ／キャンセル）（キャンセルがデフォルト）
        /// </summary>
        /// <param name="szMessage">表示するメッセージ</param>
        /// <returns>ユーザーがクリックしたボタン</returns>
        private DialogResult DispOKCancelMessageDefaultCancel(string szMessage)
        {
            return MessageBox.Show(this, szMessage, Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// 一覧表示をクリア
        /// </summary>
        private void ClearList()
        {
            // Setting Rows.Count to 1 keeps only the header row at index 0, so data rows start at
            // 1; this is why AddList writes to m_iDataCount + 1. Counter and label are reset
            // together so both keep equal to the number of data rows.
            gridFolders.Rows.Count = 1;
            m_iDataCount = 0;
            lblCount.Text = "Count = 0";
        }

        /// <summary>
        /// 一覧表示に項目を追加
        /// </summary>
        /// <param name="szString1"></param>
        /// <param name="szString2"></param>
        /// <param name="szString3"></param>
        private void AddList(string szString1, string szString2, string szString3)
        {
            try
            {
                // A row is appended first and then filled at index m_iDataCount + 1: with
                // m_iDataCount = 3 the new row is row 4, right after the header and the three
                // earlier rows. Cells are set by column index 0, 1 and 2 in the order handle,
                // class, name.
                gridFolders.Rows.Add();
                gridFolders[m_iDataCount + 1, 0] = szString1;
                gridFolders[m_iDataCount + 1, 1] = szString2;
                gridFolders[m_iDataCount + 1, 2] = szString3;
                m_iDataCount++;

                // The count label is rewritten after every added row, so it always shows the
                // number of data rows currently in the grid.
                lblCount.Text = "Count = " + m_iDataCount.ToString();
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }
        }

        /// <summary>
        /// 一覧のの再描画を行うように設定
        /// </summary>
        /// <param name="blRedraw">True:表示する</param>
        private void SetRedrawList(bool blRedraw)
        {
            // Redraw is switched off while many rows are added and back on afterwards, so the grid
            // repaints once instead of once per row; GetWindowList brackets its fill loop this
            // way.
            gridFolders.Redraw = blRedraw;
        }

        /// <summary>
        /// 一覧表示をソート
        /// </summary>
        private void SortList()
        {
            // Sorts the data rows ascending by column 2, the Name column.
            gridFolders.Sort(C1.Win.C1FlexGrid.SortFlags.Ascending, 2);
        }

        /// <summary>
        /// 一覧表示をクリア（データチェック画面）
        /// </summary>
        private void ClearListDispData()
        {
            // Same header-keeping reset as ClearList, but on the sub form's grid.
            // m_iDataCountDispData counts that grid's data rows separately from m_iDataCount and
            // is later passed to the sub form as its count.
            this.m_frmSub.gridFolders.Rows.Count = 1;
            m_iDataCountDispData = 0;
        }

        /// <summary>
        /// 一覧表示に項目を追加（データチェック画面）
        /// </summary>
        /// <param name="szString1"></param>
        /// <param name="szString2"></param>
        /// <param name="szString3"></param>
        private void AddListDispData(string szString1, string szString2, string szString3)
        {
            try
            {
                // Mirrors AddList on the sub form's grid, writing to row m_iDataCountDispData + 1;
                // unlike AddList it updates no label.
                this.m_frmSub.gridFolders.Rows.Add();
                this.m_frmSub.gridFolders[m_iDataCountDispData + 1, 0] = szString1;
                this.m_frmSub.gridFolders[m_iDataCountDispData + 1, 1] = szString2;
                this.m_frmSub.gridFolders[m_iDataCountDispData + 1, 2] = szString3;
                m_iDataCountDispData++;
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }
        }

        /// <summary>
        /// 一覧のの再描画を行うように設定（データチェック画面）
        /// </summary>
        /// <param name="blRedraw">True:表示する</param>
        private void SetRedrawListDispData(bool blRedraw)
        {
            // Same redraw switch as SetRedrawList, applied to the sub form's grid.
            this.m_frmSub.gridFolders.Redraw = blRedraw;
        }

        /// <summary>
        /// 一覧表示をソート（データチェック画面）
        /// </summary>
        private void SortListDispData()
        {
            this.m_frmSub.gridFolders.Sort(C1.Win.C1FlexGrid.SortFlags.Ascending, 2);
        }

        /// <summary>
        /// 現在のウィンドウの一覧を取得
        /// </summary>
        private void GetWindowList()
        {
            // Refreshes the main list: enumerates into m_cEnumWindows and rebuilds the grid from
            // it, which keeps grid row iIndex + 1 matched to entry iIndex for the window handlers.
            this.GetWindowList(ref this.m_cEnumWindows);
        }

        /// <summary>
        /// 現在のウィンドウの一覧を取得
        /// </summary>
        /// <param name="cEnumWindows">ウィンドウリストクラス参照変数</param>
        public void GetWindowList(ref nsSELTALIAWin32API.EnumWindows cEnumWindows)
        {
            // This public overload always rebuilds the main grid; only the three-argument overload
            // can fill a list without touching the grid.
            this.GetWindowList(ref cEnumWindows, true);
        }

        /// <summary>
        /// 現在のウィンドウの一覧を取得
        /// </summary>
        /// <param name="cEnumWindows"></param>
        /// <param name="blSetList"></param>
        public void GetWindowList(ref nsSELTALIAWin32API.EnumWindows cEnumWindows, bool blSetList)
        {
            // With blSetList false the grid, its counter and its labels stay as they are and only
            // cEnumWindows is refilled; OpenWindows uses this to take a snapshot of open windows
            // without changing what the user sees.
            if (blSetList)
            {
                ClearList();
                SetRedrawList(false);
            }

            // The class filter is rebuilt right after AllClear on every call, so each enumeration
            // lists only windows of the two folder window classes.
            cEnumWindows.AllClear();

            cEnumWindows.ValidClassNameList.Add(frmMain.WCLASS_CABINET);
            cEnumWindows.ValidClassNameList.Add(frmMain.WCLASS_EXPLORER);

            // On failure the list's error text is shown; when blSetList is true the grid was
            // already cleared above, so it stays empty, and redraw is still switched back on at
            // the end.
            if (cEnumWindows.RunEnumWindows())
            {
                // Sorting happens before any row is added, so grid order equals list order; the
                // close, restore, minimize and maximize handlers depend on that.
                cEnumWindows.Sort();

                int iCount = cEnumWindows.DataCount;
                // With blSetList false this loop runs but adds nothing, so the enumerated data
                // only lives in cEnumWindows.
                for (int iIndex = 0; iIndex < iCount; iIndex++)
                {
                    if (blSetList)
                    {
                        string szHandle, szClass, szName;
                        // The handle is shown as hex with at least eight digits: a handle of
                        // 0x1A2B gives "0x00001A2B".
                        szHandle = "0x" + cEnumWindows[iIndex].WindowHandle.ToString("X8");
                        szClass = cEnumWindows[iIndex].ClassName;
                        szName = cEnumWindows[iIndex].Name;
                        // The " - エクスプローラー" suffix is removed for display only; the Name kept in
                        // cEnumWindows still has it.
                        szName = DelLast(szName);
                        AddList(szHandle, szClass, szName);
                    }
                }
            }
            else
            {
                DispErrorMessage("エラー：" + cEnumWindows.ErrorMessage);
            }

            if (blSetList)
            {
                SetRedrawList(true);
            }
        }

        /// <summary>
        /// Resets the form to 854 by 698 and centres it on the working area of its screen;
        /// frmMain_DoubleClick calls it. The state is set to Normal first so the size and position
        /// below are applied to a normal window.
        /// </summary>
        private   void InitWindow()
        {
            Rectangle rectArea = new Rectangle();

            //通常サイズに戻す
            this.WindowState = FormWindowState.Normal;

            //Sizeの設定
            this.Width = 854;
            this.Height = 698;

            //画面解像度を取得
            rectArea = Screen.FromControl(this).WorkingArea;

            //画面中央
            this.Top = rectArea.Top + (rectArea.Height - this.Height) / 2;
            // Centring uses integer division: on a working area of 1920 by 1040 at (0, 0), Top =
            // (1040 - 698) / 2 = 171 and Left = (1920 - 854) / 2 = 533. The area's own Top and
            // Left are added so a screen not at the origin is centred too.
            this.Left = rectArea.Left + (rectArea.Width - this.Width) / 2;
        }

        /// <summary>
        /// Writes the data file name and the geometry of both forms to the INI file beside the
        /// executable. Keys are set on one INIFile object and WriteINIFile is called once at the
        /// end. blProcessing works as a chain: after the first write that returns false, every
        /// later key is skipped.
        /// </summary>
        private bool SaveSystemInfo()
        {
            bool blSucceeded = true;
            string szINIFilePath;
            string szSection;
            string szValue;
            bool blProcessing = true;

            szINIFilePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + INIFILENAME;

            nsSDJINIFile.INIFile cINIFile = new INIFile();
            cINIFile.FileName = szINIFilePath;

            //システム設定
            szSection = "System";
            if (blProcessing)
            {
                // The text box value becomes m_szDataFilename here, so a path that was typed but
                // never used for saving or opening is still remembered for the next start.
                this.m_szDataFilename = txtSaveFilename.Text;
                if (cINIFile.WritePrivateProfileString(szSection, "DataFilename", this.m_szDataFilename) == false)
                {
                    blProcessing = false;
                }
            }

            //メイン
            szSection = "Main";
            // Main-form position, size and column widths are written only while the form is in
            // Normal state; when it is minimized or maximized no key of the Main section is
            // written.
            if (this.WindowState == FormWindowState.Normal)
            {
                if (blProcessing)
                {
                    szValue = this.Top.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowPosTop", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    szValue = this.Left.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowPosLeft", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    szValue = this.Width.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowSizeWidth", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    szValue = this.Height.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowSizeHeight", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    // Grid columns 0, 1 and 2 (handle, class, name) are stored as Col1, Col2 and
                    // Col3, the same keys LoadSystemInfo reads back.
                    int iCol = gridFolders.Cols[0].Width;
                    if (cINIFile.WritePrivateProfileString(szSection, "Col1", iCol.ToString()) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    int iCol = gridFolders.Cols[1].Width;
                    if (cINIFile.WritePrivateProfileString(szSection, "Col2", iCol.ToString()) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    int iCol = gridFolders.Cols[2].Width;
                    if (cINIFile.WritePrivateProfileString(szSection, "Col3", iCol.ToString()) == false)
                    {
                        blProcessing = false;
                    }
                }
            }

            //データチェック
            if (m_frmSub.WindowState == FormWindowState.Normal)
            {
                // The DispData section mirrors Main for the sub form and is written only while the
                // sub form is in Normal state. m_frmSub must still exist here, which is why
                // frmMain_FormClosing calls this method before disposing it.
                szSection = "DispData";
                if (blProcessing)
                {
                    szValue = m_frmSub.Top.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowPosTop", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    szValue = m_frmSub.Left.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowPosLeft", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    szValue = m_frmSub.Width.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowSizeWidth", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    szValue = m_frmSub.Height.ToString();
                    if (cINIFile.WritePrivateProfileString(szSection, "WindowSizeHeight", szValue) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    int iCol = m_frmSub.gridFolders.Cols[0].Width;
                    if (cINIFile.WritePrivateProfileString(szSection, "Col1", iCol.ToString()) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    int iCol = m_frmSub.gridFolders.Cols[1].Width;
                    if (cINIFile.WritePrivateProfileString(szSection, "Col2", iCol.ToString()) == false)
                    {
                        blProcessing = false;
                    }
                }
                if (blProcessing)
                {
                    int iCol = m_frmSub.gridFolders.Cols[2].Width;
                    if (cINIFile.WritePrivateProfileString(szSection, "Col3", iCol.ToString()) == false)
                    {
                        blProcessing = false;
                    }
                }
            }

            // WriteINIFile runs whatever blProcessing ended as.
            cINIFile.WriteINIFile();

            return blSucceeded;
        }

        /// <summary>
        /// Reads back what SaveSystemInfo wrote. Each numeric key falls back to its default both
        /// when the key is missing and when CheckNumber rejects the text, so "abc" stored as
        /// WindowSizeWidth gives 854. It sets properties of m_frmSub, so frmMain_Load creates the
        /// sub form before calling this.
        /// </summary>
        private bool LoadSystemInfo()
        {
            bool blSucceeded = true;
            string szINIFilePath;
            string szSection;
            string szValue;
            int iValue = 0;

            szINIFilePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" + INIFILENAME;

            nsSDJINIFile.INIFile cINIFile = new INIFile();
            cINIFile.FileName = szINIFilePath;

            szSection = "System";

            // A missing DataFilename key gives an empty string, which frmMain_Load replaces with
            // the default path beside the executable.
            szValue = cINIFile.GetPrivateProfileString(szSection, "DataFilename", "");
            this.m_szDataFilename = szValue;

            // The form is put into Normal state before Top, Left, Width and Height are assigned,
            // so the restored values become the normal bounds.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Normal;
            }

            szSection = "Main";

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowPosTop", "0");
            // When CheckNumber returns true the value it left in iValue is used; otherwise the
            // key's default is assigned. The same pattern repeats for every numeric key below.
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.Top = iValue;
            }
            else
            {
                this.Top = 0;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowPosLeft", "0");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.Left = iValue;
            }
            else
            {
                this.Left = 0;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowSizeWidth", "854");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.Width = iValue;
            }
            else
            {
                // 854 and 698 match the size InitWindow uses, so a missing or bad size gives the
                // same window as a double-click reset.
                this.Width = 854;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowSizeHeight", "698");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.Height = iValue;
            }
            else
            {
                this.Height = 698;
            }

            // A column with no stored width, or an unreadable one, gets -1.
            szValue = cINIFile.GetPrivateProfileString(szSection, "Col1", "-1");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                gridFolders.Cols[0].Width = iValue;
            }
            else
            {
                gridFolders.Cols[0].Width = -1;
            }
            szValue = cINIFile.GetPrivateProfileString(szSection, "Col2", "-1");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                gridFolders.Cols[1].Width = iValue;
            }
            else
            {
                gridFolders.Cols[1].Width = -1;
            }
            szValue = cINIFile.GetPrivateProfileString(szSection, "Col3", "-1");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                gridFolders.Cols[2].Width = iValue;
            }
            else
            {
                gridFolders.Cols[2].Width = -1;
            }

            //データチェック
            if (this.m_frmSub.WindowState != FormWindowState.Normal)
            {
                this.m_frmSub.WindowState = FormWindowState.Normal;
            }

            szSection = "DispData";

            // The DispData defaults match the main form's: position (0, 0) and size 854 by 698.
            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowPosTop", "0");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.Top = iValue;
            }
            else
            {
                this.m_frmSub.Top = 0;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowPosLeft", "0");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.Left = iValue;
            }
            else
            {
                this.m_frmSub.Left = 0;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowSizeWidth", "854");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.Width = iValue;
            }
            else
            {
                this.m_frmSub.Width = 854;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "WindowSizeHeight", "698");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.Height = iValue;
            }
            else
            {
                this.m_frmSub.Height = 698;
            }

            //一覧の表示幅
            szValue = cINIFile.GetPrivateProfileString(szSection, "Col1", "-1");
            // The sub form's three grid column widths are read from the same Col1 to Col3 keys, in
            // the DispData section.
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.gridFolders.Cols[0].Width = iValue;
            }
            else
            {
                this.m_frmSub.gridFolders.Cols[0].Width = -1;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "Col2", "-1");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.gridFolders.Cols[1].Width = iValue;
            }
            else
            {
                this.m_frmSub.gridFolders.Cols[1].Width = -1;
            }

            szValue = cINIFile.GetPrivateProfileString(szSection, "Col3", "-1");
            if (nsSELTALIAMath.LIBMath.CheckNumber(szValue, ref iValue))
            {
                this.m_frmSub.gridFolders.Cols[2].Width = iValue;
            }
            else
            {
                this.m_frmSub.gridFolders.Cols[2].Width = -1;
            }

            return blSucceeded;
        }

        /// <summary>
        /// ウィンドウリストをデータファイルに保存する
        /// </summary>
        /// <param name="szFilename"></param>
        /// <param name="cEnumWindows"></param>
        /// <returns></returns>
        private int SaveFolders(string szFilename, nsSELTALIAWin32API.EnumWindows cEnumWindows)
        {
            // Return codes: -1 for an error (also for an empty file name, since iReturn starts at
            // -1), 0 when the file was written, 1 when the user declined to overwrite.
            // btnSaveFolder_Click turns each code into a message.
            int iReturn = -1;

            int iIndex;
            string szName, szClass;
            int iTop, iLeft, iWidth, iHeight;
            nsSELTALIAWin32API.ShowWindowCommands sShowCmd;

            bool blProcessing = true;

            try
            {
                blProcessing = true;

                //ファイス名のチェック
                if (blProcessing)
                {
                    // btnSaveFolder_Click already rejects an empty name, so this check only
                    // matters for other callers; it shows an error and leaves -1.
                    if (szFilename.Length < 1)
                    {
                        blProcessing = false;
                        DispErrorMessage("エラー：保存ファイル名が指定されていません");
                    }
                }

                //上書きの確認
                if (blProcessing)
                {
                    // Overwriting is confirmed with Yes as default; No ends with code 1 and leaves
                    // the existing file untouched.
                    if (System.IO.File.Exists(szFilename))
                    {
                        if (DispYesNoMessageDefaultYes("ファイル「" + szFilename + "」はすでに存在します。" + Environment.NewLine +
                            "上書きしてもよろしいですか？") == DialogResult.No)
                        {
                            blProcessing = false;
                            iReturn = 1;
                        }
                        else
                        {
                            //上書きする前のデータファイルはバックアップに保存しておく
                            string szBackupFilename = System.IO.Path.GetDirectoryName(szFilename) + "\\" +
                                System.IO.Path.GetFileNameWithoutExtension(szFilename) + ".bak";
                            // An old backup is deleted first because File.Move throws when the
                            // destination exists. Example: "C:\data\folders.dat" is moved to
                            // "C:\data\folders.bak", replacing any earlier folders.bak, and the
                            // new file is then written under the original name.
                            if (System.IO.File.Exists(szBackupFilename))
                            {
                                System.IO.File.Delete(szBackupFilename);
                            }
                            System.IO.File.Move(szFilename, szBackupFilename);
                        }
                    }
                }

                //データファイルに書き込む
                if (blProcessing)
                {
                    //使用する文字コードが分かっている場合は第2引数に指定する
                    System.Text.Encoding enc = Encoding.GetEncoding("shift_jis");
                    //第2引数は上書きの時はfalse、追加書き込みの時はtrueを指定する
                    using (StreamWriter sw = new StreamWriter(szFilename, false, enc))
                    {
                        // The loop bound is m_cEnumWindows.DataCount while records are read from
                        // the cEnumWindows argument; the only caller passes m_cEnumWindows, so
                        // both refer to the same list.
                        int iDataCount = this.m_cEnumWindows.DataCount;
                        for (iIndex = 0; iIndex < iDataCount; iIndex++)
                        {
                            // DoEvents and a 1 ms sleep per window keep the form repainting while
                            // the file is written.
                            Application.DoEvents();
                            Thread.Sleep(1);

                            szName = cEnumWindows[iIndex].Name;
                            szName = DelLast(szName);
                            // A window without a name is not written: LoadFolders skips a blank
                            // line, which would shift every line after it.
                            if (szName.Length == 0)
                            {
                                continue;
                            }
                            szClass = cEnumWindows[iIndex].ClassName;
                            iTop = cEnumWindows[iIndex].Top;
                            iLeft = cEnumWindows[iIndex].Left;
                            iWidth = cEnumWindows[iIndex].Width;
                            iHeight = cEnumWindows[iIndex].Height;
                            sShowCmd = cEnumWindows[iIndex].ShowCmd;
                            // Negative positions become 0 and sizes under 100 become 100: a window
                            // at top -8, left 20, width 50 is saved as top 0, left 20, width 100,
                            // so a restored folder starts on screen with at least 100 by 100.
                            if (iTop < 0) { iTop = 0; }
                            if (iLeft < 0) { iLeft = 0; }
                            if (iWidth < 100) { iWidth = 100; }
                            if (iHeight < 100) { iHeight = 100; }

                            // Each window takes seven lines in this fixed order: name without
                            // suffix, class, top, left, width, height and the show command as an
                            // integer. The writer uses Shift_JIS, the encoding LoadFolders reads
                            // with.
                            sw.WriteLine(szName);
                            sw.WriteLine(szClass);
                            sw.WriteLine(iTop.ToString());
                            sw.WriteLine(iLeft.ToString());
                            sw.WriteLine(iWidth.ToString());
                            sw.WriteLine(iHeight.ToString());
                            sw.WriteLine(((int)sShowCmd).ToString());
                        }
                    }
                }

                if (blProcessing)
                {
                    // Code 0 is set only when no step cleared blProcessing; an exception after
                    // writing began still yields -1, even with part of the file written.
                    iReturn = 0;
                }
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
                iReturn = -1;
            }

            return iReturn;
        }

        /// <summary>
        /// データファイルの内容を読み込んで、第２引数で指定した構造変数に格納する
        /// </summary>
        /// <param name="szFilename">データファイル名（フルパス）</param>
        /// <param name="cEnumWindows">読み込んだデータを格納する構造体変数</param>
        /// <returns>true:成功 false:失敗</returns>
        private bool LoadFolders(string szFilename, ref nsSELTALIAWin32API.EnumWindows cEnumWindows)
        {
            // Returns false when the name is empty, the file is missing or an exception was caught.
            bool blSucceeded = true;

            // These locals hold the record being read; each is overwritten before a complete
            // record is added, so a value left from an earlier record is never stored.
            int iValue = 0;
            string szTmp = "";
            string szName = "";
            string szClass = "";
            int iTop = 0;
            int iLeft = 0;
            int iWidth = 0;
            int iHeight = 0;
            nsSELTALIAWin32API.ShowWindowCommands sShowCmd = nsSELTALIAWin32API.ShowWindowCommands.ShowNormal;
            bool blProcessing = true;
            // blEOFFlg ends the whole read and is set at end of file, on a position or size that
            // CheckNumber rejects, or when Add fails; blProcessing only drops the current record.
            bool blEOFFlg = false;

            try
            {
                blProcessing = true;

                //ファイス名のチェック
                if (blProcessing)
                {
                    if (szFilename.Length < 1)
                    {
                        blProcessing = false;
                        blSucceeded = false;
                        DispErrorMessage("エラー：保存ファイル名が指定されていません");
                    }
                }
                //ファイイルの存在を確認
                if (blProcessing)
                {
                    if (System.IO.File.Exists(szFilename) == false)
                    {
                        DispErrorMessage("ファイル「" + szFilename + "」はありません。");
                        blProcessing = false;
                        blSucceeded = false;
                    }
                }

                //データファイルから読み込む
                if (blProcessing)
                {
                    // Any previous contents are cleared before reading, so a missing file or empty
                    // name leaves the earlier data in place. Those cases return early, before this
                    // point, and report failure.
                    cEnumWindows.ClearData();

                    //使用する文字コードが分かっている場合は第2引数に指定する
                    System.Text.Encoding enc = Encoding.GetEncoding("shift_jis");
                    // The stream is read with the same Shift_JIS encoding SaveFolders writes with,
                    // so Japanese folder titles come back unchanged.
                    using (StreamReader sr = new StreamReader(szFilename, enc))
                    {
                        while (!blEOFFlg)
                        {
                            Application.DoEvents();
                            Thread.Sleep(1);

                            // blProcessing is reset at the top of every pass so a record dropped
                            // in the previous pass does not stop the next one.
                            blProcessing = true;

                            //WindowName {文字列}
                            if (blProcessing)
                            {
                                // ReadLine returns null at end of file, which ends the loop; an
                                // empty line only drops this record, and reading resumes with the
                                // following line, taken as the next name.
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                szName = szTmp;
                            }

                            //Class {文字列}
                            if (blProcessing)
                            {
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                szClass = szTmp;
                            }

                            //Top {整数}
                            if (blProcessing)
                            {
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                // A top that CheckNumber rejects ends the whole read rather than
                                // just this record; records already added are kept and still
                                // sorted below.
                                if (nsSELTALIAMath.LIBMath.CheckNumber(szTmp, ref iValue))
                                {
                                    iTop = iValue;
                                }
                                else
                                {
                                    blProcessing = false;
                                    blEOFFlg = true;
                                }
                            }

                            //Lleft {整数}
                            if (blProcessing)
                            {
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                // Left, width and height follow the same rule as top: an empty
                                // line drops the record, text that is not a number ends the read.
                                if (nsSELTALIAMath.LIBMath.CheckNumber(szTmp, ref iValue))
                                {
                                    iLeft = iValue;
                                }
                                else
                                {
                                    blProcessing = false;
                                    blEOFFlg = true;
                                }
                            }

                            //Width {整数}
                            if (blProcessing)
                            {
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                if (nsSELTALIAMath.LIBMath.CheckNumber(szTmp, ref iValue))
                                {
                                    iWidth = iValue;
                                }
                                else
                                {
                                    blProcessing = false;
                                    blEOFFlg = true;
                                }
                            }

                            //Height {整数}
                            if (blProcessing)
                            {
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                if (nsSELTALIAMath.LIBMath.CheckNumber(szTmp, ref iValue))
                                {
                                    iHeight = iValue;
                                }
                                else
                                {
                                    blProcessing = false;
                                    blEOFFlg = true;
                                }
                            }

                            //ShowCmd {整数}
                            if (blProcessing)
                            {
                                szTmp = sr.ReadLine();
                                if (szTmp == null)
                                {
                                    blEOFFlg = true;
                                    blProcessing = false;
                                }
                                else if (szTmp.Length == 0)
                                {
                                    blProcessing = false;
                                }
                            }
                            if (blProcessing)
                            {
                                // ShowCmd is the only numeric field whose bad text does not stop
                                // reading: it falls back to ShowNormal and the record is still
                                // added.
                                if (nsSELTALIAMath.LIBMath.CheckNumber(szTmp, ref iValue))
                                {
                                    sShowCmd = (nsSELTALIAWin32API.ShowWindowCommands)iValue;
                                }
                                else
                                {
                                    sShowCmd = nsSELTALIAWin32API.ShowWindowCommands.ShowNormal;
                                }
                            }

                            if (blProcessing)
                            {
                                // Loaded records carry zero handles because they describe windows
                                // from an earlier session; OpenWindows locates live windows
                                // afterwards with FindWindow.
                                nsSELTALIAWin32API.EnumWindowsOneData cData = new EnumWindowsOneData(szName, szClass,
                                    IntPtr.Zero, IntPtr.Zero, iTop, iLeft, iWidth, iHeight, sShowCmd);

                                // A negative result from Add shows the list's error text and stops
                                // reading; records added before it remain and are sorted.
                                if (cEnumWindows.Add(cData) < 0)
                                {
                                    DispErrorMessage(cEnumWindows.ErrorMessage);
                                    blEOFFlg = true;
                                }
                            }
                        }
                    }

                    //ソート
                    cEnumWindows.Sort();
                }
            }
            catch (Exception cErrException)
            {
                // An exception is shown and false is returned, but records already added to
                // cEnumWindows stay there.
                DispErrorMessage("エラー：" + cErrException.Message);
                blSucceeded = false;
            }

            return blSucceeded;
        }

        /// <summary>
        /// Control.Enabledプロパティへのスレッドセーフな呼び出し用の代理メソッド
        /// </summary>
        /// <param name="cParent">別スレッドでアクセスするForm</param>
        /// <param name="cControl">Control.Enabledプロパティにアクセスするコントロール</param>
        /// <param name="blEnabled"></param>
        private void EnabledControl(System.Windows.Forms.Control cParent,
            System.Windows.Forms.Control cControl, bool blEnabled)
        {
            //コントロールの作られたスレッド以外から操作する場合
            try
            {
                // When called from a thread other than the one that created cControl, the method
                // posts itself through cParent.BeginInvoke with the same arguments; that second
                // call runs on the UI thread and takes the else branch. BeginInvoke returns at
                // once, so the change happens later, and every exception is swallowed silently.
                if (cControl.InvokeRequired)
                {
                    //スレッドセーフな呼び出し
                    EnabledControlCallback cEnabledControl =
                        new EnabledControlCallback(this.EnabledControl);

                    //cParentが破棄された後、BeginInvokeを呼び出すとエラーが発生するため
                    //cParentが作られたスレッドから呼び出されているかを確認する方法が分からず、
                    //cParentが破棄されていないかどうかを確認してからBeginInvokeを呼び出すように対応

                    if (cParent.IsDisposed == false)
                    {
                        cParent.BeginInvoke(cEnabledControl,
                            new object[] { cParent, cControl, blEnabled });
                    }
                }
                else
                {
                    //スレッドに関係なく直ちに呼び出し
                    cControl.Enabled = blEnabled;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Control.Textプロパティへのスレッドセーフな呼び出し用の代理メソッド
        /// </summary>
        /// <param name="cParent">別スレッドでアクセスするForm</param>
        /// <param name="cControl">Control.Textプロパティにアクセスするコントロール</param>
        /// <param name="szMessage"></param>
        private void DispText(System.Windows.Forms.Control cParent,
            System.Windows.Forms.Control cControl, string szMessage)
        {
            //コントロールの作られたスレッド以外から操作する場合
            try
            {
                // Same marshalling pattern as EnabledControl, but for the Text property; cParent
                // is checked for disposal before posting.
                if (cControl.InvokeRequired)
                {
                    //スレッドセーフな呼び出し
                    DispTextCallback dDispText =
                        new DispTextCallback(this.DispText);

                    if (cParent.IsDisposed == false)
                    {
                        cParent.BeginInvoke(dDispText,
                            new object[] { cParent, cControl, szMessage });
                    }
                }
                else
                {
                    //スレッドに関係なく直ちに呼び出し
                    cControl.Text = szMessage;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Control.Visibleプロパティへのスレッドセーフな呼び出し用の代理メソッド
        /// </summary>
        /// <param name="cParent">別スレッドでアクセスするForm</param>
        /// <param name="cControl">Control.Visibleプロパティにアクセスするコントロール</param>
        /// <param name="blVisible"></param>
        private void SetVisible(System.Windows.Forms.Control cParent,
            System.Windows.Forms.Control cControl, bool blVisible)
        {
            //コントロールの作られたスレッド以外から操作する場合
            try
            {
                // Same marshalling pattern as EnabledControl, but for the Visible property.
                if (cControl.InvokeRequired)
                {
                    //スレッドセーフな呼び出し
                    SetVisibleCallback dSetVisible =
                        new SetVisibleCallback(this.SetVisible);

                    //cParentが破棄された後、BeginInvokeを呼び出すとエラーが発生するため
                    //cParentが作られたスレッドから呼び出されているかを確認する方法が分からず、
                    //cParentが破棄されていないかどうかを確認してからBeginInvokeを呼び出すように対応

                    if (cParent.IsDisposed == false)
                    {
                        cParent.BeginInvoke(dSetVisible,
                            new object[] { cParent, cControl, blVisible });
                    }
                }
                else
                {
                    //スレッドに関係なく直ちに呼び出し
                    cControl.Visible = blVisible;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// デリゲート（Control.Enabledプロパティへのスレッドセーフな呼び出し用の代理メソッド用）
        /// </summary>
        /// <param name="cParent">別スレッドでアクセスするForm</param>
        /// <param name="cControl">Control.Enabledプロパティにアクセスするコントロール</param>
        /// <param name="blEnabled"></param>
        private delegate void EnabledControlCallback(System.Windows.Forms.Control cParent,
            System.Windows.Forms.Control cControl, bool blEnabled);

        /// <summary>
        /// デリゲート（Control.Textプロパティへのスレッドセーフな呼び出し用の代理メソッド用）
        /// </summary>
        /// <param name="cParent">別スレッドでアクセスするForm</param>
        /// <param name="cControl">Control.Textプロパティにアクセスするコントロール</param>
        /// <param name="szMessage"></param>
        private delegate void DispTextCallback(System.Windows.Forms.Control cParent,
            System.Windows.Forms.Control cControl, string szMessage);

        /// <summary>
        /// デリゲート（Control.Visibleプロパティへのスレッドセーフな呼び出し用の代理メソッド用）
        /// </summary>
        /// <param name="cParent">別スレッドでアクセスするForm</param>
        /// <param name="cControl">Control.Visibleプロパティにアクセスするコントロール</param>
        /// <param name="blVisible"></param>
        private delegate void SetVisibleCallback(System.Windows.Forms.Control cParent,
            System.Windows.Forms.Control cControl, bool blVisible);

        /// <summary>
        /// メインフォームコントロールの有効／無効を設定（別スレッド対応）
        /// </summary>
        /// <param name="blEnabled">True:有効 False:無効</param>
        private void EnabledMain(bool blEnabled)
        {
            // Every main control goes through EnabledControl except btnStopLoadFolder, which is
            // why the stop button stays clickable while OpenWindows runs with the rest disabled.
            EnabledControl(this, gridFolders, blEnabled);
            EnabledControl(this, btnRefresh, blEnabled);
            EnabledControl(this, btnOpenFolders, blEnabled);
            EnabledControl(this, btnSaveFolder, blEnabled);
            EnabledControl(this, btnCloseFolder, blEnabled);
            EnabledControl(this, btnCloseFolderWithoutSelected, blEnabled);
            EnabledControl(this, btnRestoreWindow, blEnabled);
            EnabledControl(this, btnSaveFolder, blEnabled);
            EnabledControl(this, txtSaveFilename, blEnabled);
            EnabledControl(this, btnReferFile, blEnabled);
            EnabledControl(this, btnDispFileData, blEnabled);
            EnabledControl(this, checkRestorePosSize, blEnabled);
            EnabledControl(this, checkRestoreMinMax, blEnabled);
            EnabledControl(this, checkRestoreReverseOrder, blEnabled);
            EnabledControl(this, btnMaxmizeWindow, blEnabled);
            EnabledControl(this, btnMinimizeWindow, blEnabled);
            EnabledControl(this, btnEnd, blEnabled);
            EnabledControl(this, btnCloseFolderWithoutSelected, blEnabled);

            // After the blanket enable above, checkRestoreMinMax is set to follow
            // checkRestorePosSize, the same rule checkRestorePosSize_CheckedChanged keeps;
            // otherwise it would be enabled even with position restore off.
            if (blEnabled)
            {
                if (this.checkRestorePosSize.Checked)
                {
                    this.checkRestoreMinMax.Enabled = true;
                }
                else
                {
                    this.checkRestoreMinMax.Enabled = false;
                }
            }
        }

        /// <summary>
        /// ウィンドウを順番に開く
        /// </summary>
        /// <param name="cEnumWindows">ウィンドウリストクラス参照変数</param>
        /// <returns></returns>
        public bool OpenWindows(nsSELTALIAWin32API.EnumWindows cEnumWindows)
        {
            // blSucceeded turns false only when an exception is caught; a folder that does not
            // open, or a window that FindWindow cannot find, leaves it true.
            bool blSucceeded = true;

            bool blResult;
            int iIndex, iIndexOld;
            int iCount;
            string szClassName, szWindowName;
            int iWinCount;
            string szName, szName2;
            IntPtr hWindow;
            nsSELTALIAWin32API.WINDOWPLACEMENT sWindowPlacement;
            bool blWindowNotOpen;

            // Receives a snapshot of the folder windows open right now; it is only compared
            // against and never shown in the grid.
            nsSELTALIAWin32API.EnumWindows cEnumWindows2 = new nsSELTALIAWin32API.EnumWindows();

            try
            {
                // The stop flag is cleared at the start; btnStopLoadFolder_Click sets it, and the
                // loop checks it at each iteration after DoEvents has let that click be handled.
                this.m_blStopOpenWindows = false;

                sWindowPlacement = new nsSELTALIAWin32API.WINDOWPLACEMENT();
                // SetWindowPlacement needs length set to the marshalled size of the structure. One
                // structure is reused for every window, so showCmd and rcNormalPosition are
                // overwritten each time they are used.
                sWindowPlacement.length = (uint)Marshal.SizeOf(sWindowPlacement);

                // The three checkbox states are read once, so changing them while folders are
                // opening does not affect this run.
                bool blRestorePosSize = this.checkRestorePosSize.Checked;
                bool blRestoreMinMax = this.checkRestoreMinMax.Checked;
                bool blRestoreReverseOrder = this.checkRestoreReverseOrder.Checked;

                //存在する実ウィンドウを確認
                this.GetWindowList(ref cEnumWindows2, false);

                //保存されたウィンドウを順番に開く
                iCount = cEnumWindows.DataCount;
                // The snapshot was taken once before this loop, so a folder opened earlier in the
                // same run is not in it; each saved entry is compared only against windows that
                // were open when the run started.
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    Application.DoEvents();
                    Thread.Sleep(1);

                    if (this.m_blStopOpenWindows)
                    {
                        break;
                    }

                    if (blRestoreReverseOrder)
                    {
                        // Reverse order maps the loop index from the end: with iCount = 5, iIndex
                        // 0 gives entry 4 and iIndex 4 gives entry 0.
                        iIndexOld = iCount - iIndex - 1;
                    }
                    else
                    {
                        iIndexOld = iIndex;
                    }

                    // Entries whose ValidData flag is false are skipped entirely: not opened and
                    // not placed.
                    if (cEnumWindows.ValidData[iIndexOld])
                    {
                        szClassName = cEnumWindows[iIndexOld].ClassName;
                        szWindowName = cEnumWindows[iIndexOld].Name;

                        blWindowNotOpen = true;
                        iWinCount = cEnumWindows2.DataCount;
                        szName = DelLast(szWindowName);

                        for (int iIndex2 = 0; iIndex2 < iWinCount; iIndex2++)
                        {
                            szName2 = DelLast(cEnumWindows2[iIndex2].Name);

                            // A match here means the saved folder is already open: the flag is
                            // cleared and the folder will not be opened again, so
                            // blWindowNotOpen stays true only when no open window has the
                            // same title. Titles are compared case-insensitively, after the " -
                            // エクスプローラー" suffix is stripped from both sides.
                            if (szName.ToUpper() == szName2.ToUpper())
                            {
                                blWindowNotOpen = false;
                            }
                        }

                        // An entry with an empty title is neither opened nor placed.
                        if (szWindowName.Length > 0)
                        {
                            if (blWindowNotOpen)
                            {
                                //ウィンドウを開く
                                lblCurrent.Text = szWindowName;
                                // The title without the suffix is passed to OpenWindow as the
                                // target ShellExecute opens.
                                szName = DelLast(szWindowName);
                                blResult = this.OpenWindow(szClassName, szName);

                                // After each open the thread sleeps ten times 100 ms, about one
                                // second, so the new window can appear before FindWindow looks for
                                // it: always when the OS major version is 6 or higher, and below
                                // that only when position and size will be restored. No DoEvents
                                // runs during this wait, so a stop click is acted on at the next
                                // iteration.
                                if (Environment.OSVersion.Version.Major >= 6)
                                {
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);

                                    Thread.Sleep(100);
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);
                                    Thread.Sleep(100);

                                }
                                else
                                {
                                    if (blRestorePosSize)
                                    {
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);

                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                        Thread.Sleep(100);
                                    }
                                }
                            }
                            else
                            {
                                // A folder that was already open counts as success, so its saved
                                // placement is still applied below.
                                blResult = true;
                            }

                            if (blResult)
                            {
                                //ウィンドウハンドルを取得
                                szName = AddLast(szWindowName);
                                // FindWindow searches by class and by the full title with the
                                // suffix added back; AddLast leaves a title unchanged if it
                                // already ends with the suffix. A single handle is returned, so
                                // only one window with that title is placed.
                                hWindow = USER32.FindWindow(szClassName, szName);

                                //NULLではない場合
                                if (hWindow != IntPtr.Zero)
                                {
                                    // The saved show command is used only when checkRestoreMinMax
                                    // is checked, otherwise ShowNormal; either way it reaches the
                                    // window only through SetWindowPlacement in the position
                                    // branch below.
                                    if (blRestoreMinMax)
                                    {
                                        sWindowPlacement.showCmd = cEnumWindows[iIndexOld].ShowCmd;
                                    }
                                    else
                                    {
                                        sWindowPlacement.showCmd = nsSELTALIAWin32API.ShowWindowCommands.ShowNormal;
                                    }

                                    //位置とサイズを設定
                                    if (blRestorePosSize)
                                    {
                                        sWindowPlacement.rcNormalPosition.top = cEnumWindows[iIndexOld].Top;
                                        sWindowPlacement.rcNormalPosition.left = cEnumWindows[iIndexOld].Left;
                                        // The rectangle is built from the saved values: top 100,
                                        // left 200, width 800, height 600 give left 200, top 100,
                                        // right 1000, bottom 700.
                                        sWindowPlacement.rcNormalPosition.right = cEnumWindows[iIndexOld].Left +
                                            cEnumWindows[iIndexOld].Width;
                                        sWindowPlacement.rcNormalPosition.bottom = cEnumWindows[iIndexOld].Top +
                                            cEnumWindows[iIndexOld].Height;
                                        blResult = USER32.SetWindowPlacement(hWindow, ref sWindowPlacement);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
                blSucceeded = false;
            }

            // The status label is cleared and the finish message shown whether the run completed,
            // was stopped or ended in an exception.
            lblCurrent.Text = "";
            DispMessage("終了しました");

            return blSucceeded;
        }

        /// <summary>
        /// 指定したウィンドウアドレスを開く
        /// </summary>
        /// <param name="szClassName">クラス</param>
        /// <param name="szWindowName">ウィンドウ名</param>
        public bool OpenWindow(string szClassName, string szWindowName)
        {
            // Returns true whatever ShellExecute does; a class other than the two constants opens
            // nothing and still returns true.
            bool blSucceeded = true;

            if (szClassName == WCLASS_CABINET)
            {
                // The cabinet class is opened with the "open" verb; the path is quoted so a folder
                // name with spaces stays one argument.
                nsSELTALIAWin32API.SHELL32.ShellExecute(IntPtr.Zero, "open",
                    "\"" + szWindowName + "\"", String.Empty, String.Empty, nsSELTALIAWin32API.ShowWindowCommands.ShowNormal);
            }
            else if (szClassName == WCLASS_EXPLORER)
            {
                // The explorer class uses the "explore" verb with the "/e," prefix before the
                // quoted path.
                nsSELTALIAWin32API.SHELL32.ShellExecute(IntPtr.Zero, "explore",
                     "/e,\"" + szWindowName + "\"", String.Empty, String.Empty, nsSELTALIAWin32API.ShowWindowCommands.ShowNormal);
            }

            return blSucceeded;
        }

        /// <summary>
        /// These public accessors let code outside this form set or read the two restore options.
        /// </summary>
        public void SetCheckRestorePosSize(bool blChecked)
        {
            this.checkRestorePosSize.Checked = blChecked;
        }

        public void SetCheckRestoreMinMax(bool blChecked)
        {
            this.checkRestoreMinMax.Checked = blChecked;
        }

        public bool GetCheckRestorePosSize()
        {
            return this.checkRestorePosSize.Checked;
        }

        public bool GetCheckRestoreMinMax()
        {
            return this.checkRestoreMinMax.Checked;
        }

        private string AddLast(string szName)
        {
            string szResult = "";

            // Adds the suffix only when it is not already at the end: "Docs" becomes "Docs -
            // エクスプローラー", and a title that already ends with it comes back unchanged. DelLast does
            // the reverse with the same end test.
            if (szName.Length >= EXPLORER_ADD_NAME_LAST.Length &&
                szName.LastIndexOf(EXPLORER_ADD_NAME_LAST) ==
                (szName.Length - EXPLORER_ADD_NAME_LAST.Length))
            {
                szResult = szName;
            }
            else
            {
                szResult = szName + EXPLORER_ADD_NAME_LAST;
            }

            return szResult;
        }

        private string DelLast(string szName)
        {
            string szResult = "";

            // Only a suffix that ends the name is removed. The check relies on LastIndexOf:
            // the suffix counts as trailing when its last occurrence starts exactly at length
            // minus suffix length.
            if (szName.Length >= EXPLORER_ADD_NAME_LAST.Length &&
                szName.LastIndexOf(EXPLORER_ADD_NAME_LAST) ==
                (szName.Length - EXPLORER_ADD_NAME_LAST.Length))
            {
                // The suffix is 11 characters: "Docs - エクスプローラー" has length 15 and its last
                // occurrence starts at 4 = 15 - 11, so "Docs" is returned. A name shorter than 11
                // characters fails the length test and is returned as it is.
                szResult = szName.Substring(0, szName.Length - EXPLORER_ADD_NAME_LAST.Length);
            }
            else
            {
                szResult = szName;
            }

            return szResult;
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = "マイコンピューターやエクスプローラーで開いたフォルダを憶えておいて開きなおしたりできるプログラム " +
                Application.ProductVersion;

            // The sub form is created before LoadSystemInfo, which sets its geometry and column
            // widths; the same instance is reused for every data view until frmMain_FormClosing
            // disposes it.
            m_frmSub = new frmDispData(this);

            LoadSystemInfo();

            // With no file name in the INI file the default is SaveFolderWindows.dat in the
            // executable's folder; the text box then shows the chosen path.
            if (this.m_szDataFilename.Length == 0)
            {
                this.m_szDataFilename = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\" +
                    DEFAULT_DATAFILENAME;
            }
            txtSaveFilename.Text = this.m_szDataFilename;

            //一覧の最新の状態に更新
            GetWindowList();
        }

        /// <summary>
        /// SaveSystemInfo reads m_frmSub's state and size, so it must run before the sub form is
        /// disposed below; m_frmSub is then set to null.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            //フォーム終了時に設定を記録
            SaveSystemInfo();

            //データ読み込み画面を閉じる
            if (m_frmSub != null)
            {
                m_frmSub.Dispose();
                m_frmSub = null;
            }
        }

        private void frmMain_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking the form background resets its size and centres it through
            // InitWindow.
            InitWindow();
        }

        private void btnEnd_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            //一覧の最新の状態に更新
            GetWindowList();
        }

        private void btnReferFile_Click(object sender, EventArgs e)
        {
            // The main controls are disabled while the dialog is open and re-enabled after it
            // closes.
            EnabledMain(false);

            //ファイル名の指定
            string szFilename = txtSaveFilename.Text;
            if (szFilename.Length > 0)
            {
                openFileDialog1.FileName = szFilename;
            }
            openFileDialog1.ValidateNames = true;
            // CheckFileExists is off so a file that does not yet exist can be chosen as a save
            // target; CheckPathExists still requires its folder to exist.
            openFileDialog1.CheckFileExists = false;
            openFileDialog1.CheckPathExists = true;
            openFileDialog1.Filter = "データファイル(*.dat)|*.dat";

            //ダイアログを表示する
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                //選択されたファイル名を表示する
                //コモンダイアログで選択されたファイルのパスを取得する
                //openFileDialog1.FileNameが()ファイル名、拡張子ともにフルパス）
                this.m_szDataFilename = openFileDialog1.FileName;
                // Cancel leaves both the text box and m_szDataFilename unchanged.
                txtSaveFilename.Text = this.m_szDataFilename;
            }

            EnabledMain(true);
        }

        private void btnOpenFolders_Click(object sender, EventArgs e)
        {
            try
            {
                EnabledMain(false);
                // The open button is swapped for the stop button at the same location; EnabledMain
                // leaves btnStopLoadFolder alone, so it stays clickable during the run.
                btnOpenFolders.Visible = false;
                btnStopLoadFolder.Visible = true;

                //保存ファイルからウィンドウリストを読み込む
                string szDataFilename = txtSaveFilename.Text.Trim();
                // The text is trimmed and made absolute with GetFullPath, so a relative name
                // resolves against the current directory.
                if (szDataFilename.Length > 0)
                {
                    //フルパスに変換する
                    szDataFilename = System.IO.Path.GetFullPath(szDataFilename);

                    // A failed load leaves the previous contents of m_cEnumWindowsOpen, so
                    // nothing is opened then.
                    if (LoadFolders(szDataFilename, ref m_cEnumWindowsOpen))
                    {
                        //フォルダを開く
                        OpenWindows(m_cEnumWindowsOpen);
                    }

                    //一覧の最新の状態に更新
                    GetWindowList();
                }
                else
                {
                    DispErrorMessage("エラー：保存ファイル名（フルパス）が設定されていません");
                }
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }

            // The buttons and enabled states are restored after every path, including a caught
            // exception.
            btnOpenFolders.Visible = true;
            btnStopLoadFolder.Visible = false;
            EnabledMain(true);
        }

        private void btnStopLoadFolder_Click(object sender, EventArgs e)
        {
            // Only sets the flag; OpenWindows acts on it at its next iteration, after the current
            // folder's wait. The buttons are swapped back at once.
            this.m_blStopOpenWindows = true;
            btnOpenFolders.Visible = true;
            btnStopLoadFolder.Visible = false;
        }

        private void btnSaveFolder_Click(object sender, EventArgs e)
        {
            try
            {
                EnabledMain(false);

                //保存ファイルにウィンドウリストを書き込む
                string szDataFilename = txtSaveFilename.Text.Trim();
                if (szDataFilename.Length > 0)
                {
                    //フルパスに変換する
                    szDataFilename = System.IO.Path.GetFullPath(szDataFilename);

                    // It saves m_cEnumWindows, the list shown in the grid at the last refresh, not
                    // a new enumeration; each return code maps to one message.
                    switch (SaveFolders(szDataFilename, m_cEnumWindows))
                    {
                        case -1:
                            DispMessage("エラーが発生しました。正常に保存されていない可能性があります。");
                            break;
                        case 0:
                            DispMessage("保存終了しました");
                            break;
                        case 1:
                            DispMessage("保存しませんでした");
                            break;
                    }
                }
                else
                {
                    DispErrorMessage("エラー：保存ファイル名（フルパス）が設定されていません");
                }
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }
            EnabledMain(true);
        }

        private void btnDispFileData_Click(object sender, EventArgs e)
        {
            try
            {
                EnabledMain(false);

                //表示ファイル名を取得
                string szDataFilename = txtSaveFilename.Text;

                //保存データファイル名が空白でない場合
                if (szDataFilename.Length > 0)
                {
                    // Unlike the open and save handlers, this path is neither trimmed nor made
                    // absolute before the existence check.
                    if (System.IO.File.Exists(szDataFilename) == false)
                    {
                        DispErrorMessage("指定された保存データファイルがありません");
                    }
                    else
                    {
                        //保存データを読み込んで、構造変数に格納
                        if (LoadFolders(szDataFilename, ref m_cEnumWindowsDispData))
                        {
                            //表示する
                            ClearListDispData();
                            // Rows are numbered from 1 in the first column instead of a handle,
                            // since loaded records carry none. The count and the loaded list then
                            // go to the sub form, which is shown modally; after it closes,
                            // SaveSystemInfo stores its geometry and the main list is refreshed.
                            int iCount = m_cEnumWindowsDispData.DataCount;
                            int iNo = 1;
                            for (int iIndex = 0; iIndex < iCount; iIndex++)
                            {
                                Application.DoEvents();
                                Thread.Sleep(1);

                                AddListDispData(iNo.ToString(), m_cEnumWindowsDispData[iIndex].ClassName,
                                    m_cEnumWindowsDispData[iIndex].Name);
                                iNo++;
                            }

                            //データを表示するフォーム上の件数を設定
                            m_frmSub.DispDataCount(this.m_iDataCountDispData);

                            //データを表示するフォーム上のプロパティに、読み込んだデータを引き渡す
                            m_frmSub.EnumWindows = m_cEnumWindowsDispData;

                            //別フォームを開く
                            m_frmSub.ShowDialog(this);

                            //フォームに表示されているサイズの情報を保存
                            SaveSystemInfo();

                            //一覧の最新の状態に更新
                            GetWindowList();
                        }
                    }
                }
                else
                {
                    DispErrorMessage("保存データファイル名が指定されていません");
                }
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }

            EnabledMain(true);
        }

        private void btnCloseFolder_Click(object sender, EventArgs e)
        {
            int iIndex = 0;
            try
            {
                EnabledMain(false);

                // Grid row iIndex + 1 is entry iIndex because GetWindowList built both in the same
                // order. WM_CLOSE is posted, not sent, so each window closes on its own; at 100 ms
                // per row, ten listed windows take about one second.
                int iCount = this.m_cEnumWindows.DataCount;
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);

                    //選択されているウィンドウを閉じる
                    if (gridFolders.Rows[iIndex + 1].Selected)
                    {
                        USER32.PostMessage(this.m_cEnumWindows[iIndex].WindowHandle, WMsgs.WM_CLOSE, 0, 0);
                    }
                }

                Application.DoEvents();
                // After posting, a one-second wait gives the windows time to close before the
                // refresh, so the new list shows which of them are gone.
                Thread.Sleep(1000);


                //一覧の最新の状態に更新
                GetWindowList();
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }

            EnabledMain(true);
        }

        private void btnCloseFolderWithoutSelected_Click(object sender, EventArgs e)
        {
            int iIndex = 0;
            try
            {
                EnabledMain(false);

                // Same loop with the condition inverted: every listed window whose row is not
                // selected is asked to close, so with nothing selected all listed windows get
                // WM_CLOSE.
                int iCount = this.m_cEnumWindows.DataCount;
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);

                    //選択されていないウィンドウを閉じる
                    if (gridFolders.Rows[iIndex + 1].Selected == false)
                    {
                        USER32.PostMessage(this.m_cEnumWindows[iIndex].WindowHandle, WMsgs.WM_CLOSE, 0, 0);
                    }
                }

                Application.DoEvents();
                Thread.Sleep(1000);

                //一覧の最新の状態に更新
                GetWindowList();
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }
            EnabledMain(true);
        }

        private void btnRestoreWindow_Click(object sender, EventArgs e)
        {
            int iIndex = 0;
            try
            {
                EnabledMain(false);

                int iCount = this.m_cEnumWindows.DataCount;
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);

                    //選択されているウィンドウを元に戻す
                    if (gridFolders.Rows[iIndex + 1].Selected)
                    {
                        // Selected windows are restored with ShowWindow; the refresh afterwards
                        // rebuilds grid and list so their order stays matched.
                        USER32.ShowWindow(this.m_cEnumWindows[iIndex].WindowHandle, ShowWindowCommands.Restore);
                    }
                }

                Application.DoEvents();
                Thread.Sleep(10);

                //現存するウィンドウの一覧を取得する
                GetWindowList();
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }

            EnabledMain(true);
        }

        private void btnMinimizeWindow_Click(object sender, EventArgs e)
        {
            int iIndex = 0;
            try
            {
                EnabledMain(false);

                int iCount = this.m_cEnumWindows.DataCount;
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);

                    //選択されているウィンドウを最小化する
                    if (gridFolders.Rows[iIndex + 1].Selected)
                    {
                        // Same row-to-entry loop as the restore handler, minimizing each selected
                        // window.
                        USER32.ShowWindow(this.m_cEnumWindows[iIndex].WindowHandle, ShowWindowCommands.Minimize);
                    }
                }

                Application.DoEvents();
                Thread.Sleep(10);

                //現存するウィンドウの一覧を取得する
                GetWindowList();
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }

            EnabledMain(true);
        }

        private void btnMaxmizeWindow_Click(object sender, EventArgs e)
        {
            int iIndex = 0;
            try
            {
                EnabledMain(false);

                int iCount = this.m_cEnumWindows.DataCount;
                for (iIndex = 0; iIndex < iCount; iIndex++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);

                    //選択されているウィンドウを最大化する
                    if (gridFolders.Rows[iIndex + 1].Selected)
                    {
                        // Same row-to-entry loop as the restore handler, maximizing each selected
                        // window.
                        USER32.ShowWindow(this.m_cEnumWindows[iIndex].WindowHandle, ShowWindowCommands.Maximize);
                    }
                }

                Application.DoEvents();
                Thread.Sleep(10);

                //現存するウィンドウの一覧を取得する
                GetWindowList();
            }
            catch (Exception cErrException)
            {
                DispErrorMessage("エラー：" + cErrException.Message);
            }

            EnabledMain(true);
        }

        private void gridFolders_SelChange(object sender, EventArgs e)
        {
            int iRow;
            int iRowCount;
            int iSelectedCount;

            iSelectedCount = 0;
            iRowCount = this.gridFolders.Rows.Count;
            // Every row from 0 is checked, the header included, and each selected row adds one to
            // the count shown.
            for (iRow = 0; iRow < iRowCount; iRow++)
            {
                if (this.gridFolders.Rows[iRow].Selected)
                {
                    iSelectedCount++;
                }
            }

            lblSelected.Text = "Selected = " + iSelectedCount.ToString();
        }

        private void checkRestorePosSize_CheckedChanged(object sender, EventArgs e)
        {
            // checkRestoreMinMax is usable only while position restore is checked, because
            // OpenWindows applies the saved show command only inside its position branch, through
            // SetWindowPlacement.
            if (((CheckBox)sender).Checked)
            {
                this.checkRestoreMinMax.Enabled = true;
            }
            else
            {
                this.checkRestoreMinMax.Enabled = false;
            }
        }
    }
}
