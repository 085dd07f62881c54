/*
 * Runs frmMain through its buttons against a simulated desktop of windows, then checks the grid
 * rows, labels, message box texts, data file and INI file. WriteDesktop sets the windows that
 * enumeration sees. Desktop returns them afterwards as rows of handle, class, title, show command
 * and four position numbers. Each message box text, questions included, is added to m_aszMessages,
 * and m_aAnswers supplies the answers in queue order. m_actOnDialog runs while a modal dialog is
 * open.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SaveFolderWindows.Tests
{
    /// <summary>The program's work, through its buttons.</summary>
    public class ButtonTests : ProgramTest
    {
        [Fact]
        public void Start_ListsOnlyExplorerWindowsSortedWithoutSuffix()
        {
            // Beta is on the desktop before Alpha, and the expected rows put Alpha first, so the
            // grid is ordered by folder name. The taskbar window is dropped because its class is
            // not one that is listed.
            string szBeta = Folder("Beta"), szAlpha = Folder("Alpha");
            WriteDesktop(Window(0x10001, "CabinetWClass", szBeta + SUFFIX),
                Window(0x10002, "Shell_TrayWnd", "タスクバー"),
                Window(0x1A2B3C, "ExplorerWClass", szAlpha + SUFFIX));

            frmMain cMain = Start();

            Assert.EndsWith(" " + typeof(frmMain).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, cMain.Text);
            // Handles appear as "0x" plus eight upper-case hex digits (0x1A2B3C becomes
            // "0x001A2B3C"), and the title column shows the path with SUFFIX removed.
            Assert.Equal(new[] { new[] { "0x001A2B3C", "ExplorerWClass", szAlpha }, new[] { "0x00010001", "CabinetWClass", szBeta } },
                Rows(cMain));
            Assert.Equal("Count = 2", Text(cMain, "lblCount"));
            Assert.EndsWith("SaveFolderWindows.dat", Text(cMain, "txtSaveFilename"));
        }

        [Fact]
        public void Start_EnumerationFailure_ShowsError()
        {
            // With no desktop file, enumeration fails; the message is EnumWindows's ErrorMessage
            // with "エラー：" in front, and the list is empty.
            File.Delete(m_szDesktop);

            frmMain cMain = Start();

            Assert.Equal(new[] { "エラー：ウィンドウの列挙に失敗しました" }, m_aszMessages);
            Assert.Equal("Count = 0", Text(cMain, "lblCount"));
        }

        [Fact]
        public void Refresh_ReadsTheDesktopAgain()
        {
            string szAlpha = Folder("Alpha");
            frmMain cMain = Start();
            // Written after Start, so the row can only come from the refresh.
            WriteDesktop(Window(0x10001, "CabinetWClass", szAlpha + SUFFIX));

            Click(cMain, "btnRefresh");

            Assert.Equal(szAlpha, Rows(cMain).Single()[2]);
            Assert.Equal("Count = 1", Text(cMain, "lblCount"));
        }

        [Fact]
        public void SelectingRows_CountsThem()
        {
            WriteDesktop(Enumerable.Range(1, 4).Select(i => Window(0x10000 + i, "CabinetWClass", Folder("F" + i) + SUFFIX)).ToArray());
            frmMain cMain = Start();

            // Rows 0, 2 and 3 of the four sorted windows F1 to F4.
            Select(cMain, 0, 2, 3);

            Assert.Equal("Selected = 3", Text(cMain, "lblSelected"));
        }

        [Fact]
        public void Save_WritesSevenLinesAWindowInShiftJis()
        {
            string szPhoto = Folder("写真");
            WriteDesktop(Window(0x10001, "ExplorerWClass", szPhoto + SUFFIX, 3, 30, 40, 630, 540));
            string szData = Path.Combine(m_szDir, "folders.dat");
            frmMain cMain = Start(szData);

            Click(cMain, "btnSaveFolder");

            // Seven lines per window: path, class, 40 then 30 (swapped relative to the Window
            // arguments), 600 = 630 − 30, 500 = 540 − 40, and the show command as a number.
            // Reading as Shift JIS shows that 写真 is stored in that encoding.
            Assert.Equal(new[] { szPhoto, "ExplorerWClass", "40", "30", "600", "500", "3" },
                File.ReadAllLines(szData, Encoding.GetEncoding("shift_jis")));
            Assert.Equal(new[] { "保存終了しました" }, m_aszMessages);
        }

        [Fact]
        public void Save_OverAFile_AsksAndKeepsOneBackup()
        {
            WriteDesktop(Window(0x10001, "CabinetWClass", Folder("Alpha") + SUFFIX));
            string szData = WriteData("old");
            string szBackup = Path.ChangeExtension(szData, ".bak");
            // An existing backup holding "older" shows that the backup is replaced, not kept
            // alongside.
            File.WriteAllText(szBackup, "older");
            frmMain cMain = Start(szData);

            // No leaves the data file exactly as it was.
            m_aAnswers.Enqueue(DialogResult.No);
            Click(cMain, "btnSaveFolder");
            Assert.Equal(new[] { "old" }, File.ReadAllLines(szData));
            Assert.Equal("保存しませんでした", m_aszMessages.Last());

            m_aAnswers.Enqueue(DialogResult.Yes);
            Click(cMain, "btnSaveFolder");
            Assert.Equal(7, File.ReadAllLines(szData).Length);
            // After Yes, the previous content "old" is now the backup and "older" is gone.
            Assert.Equal(new[] { "old" }, File.ReadAllLines(szBackup));
            // Index 2 is the second question, because the first click added its question [0] and
            // the refusal [1].
            Assert.StartsWith("ファイル「" + szData + "」はすでに存在します。", m_aszMessages[2]);
            Assert.Equal("保存終了しました", m_aszMessages.Last());
        }

        [Fact]
        public void Save_WithoutFileName_ShowsError()
        {
            // A name of only a space counts as no name at all.
            frmMain cMain = Start(" ");

            Click(cMain, "btnSaveFolder");

            Assert.Equal(new[] { "エラー：保存ファイル名（フルパス）が設定されていません" }, m_aszMessages);
        }

        [Fact]
        public void Open_OpensClosedFoldersWithTheirPlacementOnly()
        {
            // Alpha is already open and minimized (2); szGone is the one entry that ends up with
            // no window.
            string szAlpha = Folder("Alpha"), szBeta = Folder("Beta"), szGone = Folder("Gone", false);
            WriteDesktop(Window(0x10001, "CabinetWClass", szAlpha + SUFFIX, 2));
            string szData = WriteData(szAlpha, "CabinetWClass", "20", "30", "500", "400", "1",
                szBeta, "ExplorerWClass", "40", "50", "600", "500", "3",
                szGone, "CabinetWClass", "0", "0", "100", "100", "1");
            frmMain cMain = Start(szData);

            Click(cMain, "btnOpenFolders");

            // Alpha keeps handle 0x10001 but takes its saved placement: 20, 30, 500, 400 come back
            // as 30, 20, 530 (30 + 500), 420 (20 + 400), with show 1. Beta opens as a new window,
            // 0x10002, with show 3.
            Assert.Equal(new[] {
                new[] { "0x00010001", "CabinetWClass", szAlpha + SUFFIX, "1", "30", "20", "530", "420" },
                new[] { "0x00010002", "ExplorerWClass", szBeta + SUFFIX, "3", "50", "40", "650", "540" } }, Desktop());
            Assert.Equal(new[] { "終了しました" }, m_aszMessages);
            // Two windows are counted afterwards, so the list is read again after opening.
            Assert.Equal("Count = 2", Text(cMain, "lblCount"));
        }

        [Fact]
        public void Open_ReverseOrderAndStop_OpensOnlyTheLastEntry()
        {
            string szBeta = Folder("Beta"), szPhoto = Folder("写真");
            string szData = WriteData(szBeta, "CabinetWClass", "0", "0", "500", "400", "1",
                szPhoto, "CabinetWClass", "0", "0", "500", "400", "1");
            frmMain cMain = Start(szData);
            // Reversed, the last entry 写真 is opened first.
            Get<CheckBox>(cMain, "checkRestoreReverseOrder").Checked = true;
            Timer cStop = new Timer { Interval = 100 };
            // Polls every 100 ms, clicks Stop once the button is visible during opening, then
            // stops itself; this relies on the opening loop letting timer ticks run.
            cStop.Tick += (sender, e) => { if (Get<Button>(cMain, "btnStopLoadFolder").Visible) { cStop.Stop(); Click(cMain, "btnStopLoadFolder"); } };
            cStop.Start();

            Click(cMain, "btnOpenFolders");

            // Only 写真 opened before the stop took effect.
            Assert.Equal(new[] { szPhoto + SUFFIX }, Desktop().Select(aszWindow => aszWindow[2]));
            Assert.Equal(new[] { "終了しました" }, m_aszMessages);
        }

        [Fact]
        public void SavedList_ShowsTheFileAndOpensOnlyTheSelectedRows()
        {
            frmMain cMain = Start(Path.Combine(m_szDir, "none.dat"));
            // With a missing file, only the message is shown and no dialog opens.
            Click(cMain, "btnDispFileData");
            Assert.Equal(new[] { "指定された保存データファイルがありません" }, m_aszMessages);

            string szAlpha = Folder("Alpha"), szBeta = Folder("Beta");
            // The file lists Beta before Alpha.
            Get<TextBox>(cMain, "txtSaveFilename").Text = WriteData(szBeta, "ExplorerWClass", "0", "0", "500", "400", "1",
                szAlpha, "CabinetWClass", "0", "0", "500", "400", "1");
            Get<CheckBox>(cMain, "checkRestoreMinMax").Checked = false;
            string[][] aaszRows = null;
            string szCount = null, szSelected = null;
            bool blMinMax = true;
            m_actOnDialog = cDialog =>
            {
                // No window manager runs under Xvfb to activate the dialog, so the test does.
                typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cDialog, new object[] { System.EventArgs.Empty });
                aaszRows = Rows(cDialog);
                szCount = Text(cDialog, "lblCount");
                blMinMax = Get<CheckBox>(cDialog, "checkRestoreMinMax").Checked;
                // Row 1 of the name-sorted dialog is Beta.
                Select(cDialog, 1);
                szSelected = Text(cDialog, "lblSelected");
                Click(cDialog, "btnOpenFolders");
                Click(cDialog, "btnClose");
            };

            Click(cMain, "btnDispFileData");

            // The rows are sorted by folder name and numbered in that order, so Alpha is "1"
            // although it is second in the file.
            Assert.Equal(new[] { new[] { "1", "CabinetWClass", szAlpha }, new[] { "2", "ExplorerWClass", szBeta } }, aaszRows);
            Assert.Equal("Count = 2", szCount);
            Assert.Equal("Selected = 1", szSelected);
            // The main form's unchecked min/max option is carried into the dialog.
            Assert.False(blMinMax);
            Assert.Equal(new[] { szBeta + SUFFIX }, Desktop().Select(aszWindow => aszWindow[2]));
            Assert.Equal("終了しました", m_aszMessages.Last());
            // The main form is enabled again once the dialog closes.
            Assert.True(cMain.Enabled);
        }

        [Fact]
        public void ChooseDataFile_PutsTheChosenNameInTheTextBox()
        {
            string szChosen = Path.Combine(m_szDir, "chosen.dat");
            frmMain cMain = Start();
            m_actOnDialog = cDialog =>
            {
                OpenFileDialog cFileDialog = Get<OpenFileDialog>(cMain, "openFileDialog1");
                // The file dialog offers no public way to type a name and press Open, so its own
                // fields are reached by reflection.
                FieldInfo cName = typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance);
                FieldInfo cOpen = typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance);
                ((ComboBox)cName.GetValue(cFileDialog)).Text = szChosen;
                ((Button)cOpen.GetValue(cFileDialog)).PerformClick();
            };

            Click(cMain, "btnReferFile");

            Assert.Equal(szChosen, Text(cMain, "txtSaveFilename"));
        }

        [Fact]
        public void CloseSelectedAndCloseOthers_PostCloseToThoseWindows()
        {
            WriteDesktop(Enumerable.Range(1, 3).Select(i => Window(0x10000 + i, "CabinetWClass", Folder("F" + i) + SUFFIX)).ToArray());
            frmMain cMain = Start();

            // Row 1 of the sorted F1 to F3 is 0x10002; closing the others leaves only that window.
            Select(cMain, 1);
            Click(cMain, "btnCloseFolderWithoutSelected");
            Assert.Equal(new[] { "0x00010002" }, Desktop().Select(aszWindow => aszWindow[0]));

            // Row 0 is now the one remaining window.
            Select(cMain, 0);
            Click(cMain, "btnCloseFolder");
            Assert.Empty(Desktop());
            // A count of 0 shows the list is read again after closing.
            Assert.Equal("Count = 0", Text(cMain, "lblCount"));
        }

        [Fact]
        public void WindowState_MinimizeMaximizeRestoreTheSelectedWindow()
        {
            WriteDesktop(Window(0x10001, "CabinetWClass", Folder("A") + SUFFIX), Window(0x10002, "CabinetWClass", Folder("B") + SUFFIX));
            frmMain cMain = Start();

            // Each button acts on row 1 (window B), which should show 2, 3 and then 1, while
            // window A stays at 1.
            foreach (var cStep in new[] { new { szButton = "btnMinimizeWindow", szShow = "2" },
                new { szButton = "btnMaxmizeWindow", szShow = "3" }, new { szButton = "btnRestoreWindow", szShow = "1" } })
            {
                Select(cMain, 1);
                Click(cMain, cStep.szButton);
                Assert.Equal(new[] { "1", cStep.szShow }, Desktop().Select(aszWindow => aszWindow[3]));
            }
        }

        [Fact]
        public void Settings_AreWrittenOnCloseAndReadAtTheNextStart()
        {
            string szData = Path.Combine(m_szDir, "kept.dat");
            frmMain cMain = Start(szData);
            cMain.SetBounds(120, 90, 700, 500);
            // Column index 2 is stored as Col3, because the INI keys number columns from 1.
            Grid(cMain).Cols[2].Width = 222;

            Click(cMain, "btnEnd");

            Assert.True(cMain.IsDisposed);
            string szIni = File.ReadAllText(m_szIni);
            // [DispData] is written even though the saved-data dialog was never opened.
            foreach (string szLine in new[] { "[System]", "DataFilename=" + szData, "[Main]", "WindowPosTop=90", "WindowPosLeft=120",
                "WindowSizeWidth=700", "WindowSizeHeight=500", "Col3=222", "[DispData]", "Col1=" })
            {
                Assert.Contains(szLine, szIni);
            }

            // Started without a file name, so the data file name, bounds and column width can only
            // come from the INI.
            frmMain cNext = Start();
            Assert.Equal(new[] { 120, 90, 700, 500, 222 }, new[] { cNext.Left, cNext.Top, cNext.Width, cNext.Height, Grid(cNext).Cols[2].Width });
            Assert.Equal(szData, Text(cNext, "txtSaveFilename"));
        }

        [Fact]
        public void DoubleClick_ResetsSizeAndCentres()
        {
            frmMain cMain = Start();
            cMain.SetBounds(5, 5, 300, 200);

            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cMain, new object[] { System.EventArgs.Empty });

            System.Drawing.Rectangle rectArea = Screen.FromControl(cMain).WorkingArea;
            // Double-click sets 854×698 and centres the form in the working area; for a 1920×1040
            // area at 0,0 that gives left 533 and top 171.
            Assert.Equal(new[] { 854, 698, rectArea.Left + (rectArea.Width - 854) / 2, rectArea.Top + (rectArea.Height - 698) / 2 },
                new[] { cMain.Width, cMain.Height, cMain.Left, cMain.Top });
        }

        [Fact]
        public void PositionOption_EnablesMinMaxOption()
        {
            frmMain cMain = Start();
            CheckBox cPosSize = Get<CheckBox>(cMain, "checkRestorePosSize"), cMinMax = Get<CheckBox>(cMain, "checkRestoreMinMax");

            // The min/max option is enabled only while the position/size option is checked.
            cPosSize.Checked = false;
            Assert.False(cMinMax.Enabled);
            cPosSize.Checked = true;
            Assert.True(cMinMax.Enabled);
        }
    }
}
