/*
 * Checks how data files are read and written, how the Explorer title suffix is handled, how
 * damaged settings fall back, and how the INI file class and the number check behave. The window
 * tests write the desktop file and often a data file, then start frmMain and click one button.
 * They then compare the desktop file, the grid or the saved lines with fixed values.
 */
using System.IO;
using System.Linq;
using System.Text;
using nsSDJINIFile;
using nsSELTALIAMath;
using Xunit;

namespace SaveFolderWindows.Tests
{
    /// <summary>The rules that the buttons rest on.</summary>
    public class RuleTests : ProgramTest
    {
        /// <summary>The names that the saved-list dialog shows for a data file.</summary>
        private string[] SavedListNames(params string[] aszLines)
        {
            frmMain cMain = Start(WriteData(aszLines));
            string[] aszNames = null;
            // The action set here runs on the next modal form that is not a message box. It takes
            // the third cell of each grid row as a name, then closes that form.
            m_actOnDialog = cDialog =>
            {
                aszNames = Rows(cDialog).Select(aszRow => aszRow[2]).ToArray();
                Click(cDialog, "btnClose");
            };
            Click(cMain, "btnDispFileData");
            return aszNames;
        }

        [Theory]
        [InlineData("A|C|1|2|3|4|1||B|C|1|2|3|4|1", "A|B")]                     // a blank line between records
        [InlineData("A|C|1|2|3|4|1|B|C|1|2", "A")]                              // a partial last record
        [InlineData("A|C|1|2|3|4|1|B|C|x|2|3|4|1|D|C|1|2|3|4|1", "A")]          // a number that is not one
        public void LoadFolders_KeepsTheWholeRecordsBeforeAnEnd(string szLines, string szNames)
        {
            Assert.Equal(szNames.Split('|'), SavedListNames(szLines.Split('|')));
        }

        [Fact]
        public void LoadFolders_UnreadableShowCommand_OpensNormal()
        {
            string szAlpha = Folder("Alpha");
            WriteDesktop(Window(0x10001, "CabinetWClass", szAlpha + SUFFIX, 2));
            // Data order is top, left, width, height, so the window should land at left 30, top
            // 20, right 30+500=530 and bottom 20+400=420. The show command "max" yields 1 in place
            // of the window's 2.
            frmMain cMain = Start(WriteData(szAlpha, "CabinetWClass", "20", "30", "500", "400", "max"));

            Click(cMain, "btnOpenFolders");

            Assert.Equal(new[] { "0x00010001", "CabinetWClass", szAlpha + SUFFIX, "1", "30", "20", "530", "420" }, Desktop().Single());
        }

        [Fact]
        public void SaveFolders_ClampsNegativePositionsAndSmallSizes()
        {
            // This window is 50 wide (-8 to 42) and 80 high (-3 to 77).
            WriteDesktop(Window(0x10001, "CabinetWClass", Folder("Alpha") + SUFFIX, 1, -8, -3, 42, 77));
            // No data file is written first; the save below produces the file that is read back.
            string szData = Path.Combine(m_szDir, "folders.dat");
            frmMain cMain = Start(szData);

            Click(cMain, "btnSaveFolder");

            // Skipping name and class leaves top, left, width, height: the negatives become 0, and
            // the 50 and 80 both come out as 100.
            Assert.Equal(new[] { "0", "0", "100", "100" }, File.ReadAllLines(szData).Skip(2).Take(4));
        }

        [Fact]
        public void Suffix_OnlyATrailingOneIsDroppedAndItIsNotAddedTwice()
        {
            string szAlpha = Folder("Alpha");
            WriteDesktop(Window(0x10001, "CabinetWClass", szAlpha + SUFFIX, 2), Window(0x10002, "ExplorerWClass", "Docs"));
            // The saved name carries the suffix, yet it must still match the Alpha window, whose
            // title carries it once.
            frmMain cMain = Start(WriteData(szAlpha + SUFFIX, "CabinetWClass", "20", "30", "500", "400", "3"));
            // The grid lists the desktop's windows: Alpha without its trailing suffix, and Docs,
            // which has none, unchanged.
            Assert.Equal(new[] { szAlpha, "Docs" }, Rows(cMain).Select(aszRow => aszRow[2]));

            Click(cMain, "btnOpenFolders");

            // Alpha takes show command 3 from the data file, while Docs, which is not in it, keeps
            // 1.
            Assert.Equal(new[] { "3", "1" }, Desktop().Select(aszWindow => aszWindow[3]));
        }

        [Fact]
        public void Settings_DamagedValuesFallBackToTheDefaults()
        {
            // Left is not a number, Width is empty and Col1 is a word; the form must still come up
            // at left 0, width 854, first column 100.
            File.WriteAllText(m_szIni, "[Main]\nWindowPosLeft=abc\nWindowSizeWidth=\nCol1=wide\n");

            frmMain cMain = Start();

            Assert.Equal(new[] { 0, 854, 100 }, new[] { cMain.Left, cMain.Width, Grid(cMain).Cols[0].Width });
        }

        [Fact]
        public void INIFile_DefaultsAndKeptKeys()
        {
            string szPath = Path.Combine(m_szDir, "test.ini");
            // Reading a file that is not there yet gives the default.
            INIFile cMissing = new INIFile { FileName = szPath };
            Assert.Equal("def", cMissing.GetPrivateProfileString("Main", "Col1", "def"));

            File.WriteAllText(szPath, "[Other]\nKept=1\n[Main]\nCol1=5\n");
            INIFile cINIFile = new INIFile { FileName = szPath };
            Assert.Equal("5", cINIFile.GetPrivateProfileString("Main", "Col1", "def"));
            Assert.Equal("def", cINIFile.GetPrivateProfileString("Main", "Col2", "def"));
            Assert.Equal("def", cINIFile.GetPrivateProfileString("None", "Col1", "def"));
            Assert.True(cINIFile.WritePrivateProfileString("Main", "Col1", "7"));
            Assert.True(cINIFile.WritePrivateProfileString("System", "DataFilename", "写真.dat"));
            // An empty section name is refused.
            Assert.False(cINIFile.WritePrivateProfileString("", "Col1", "7"));
            Assert.True(cINIFile.WriteINIFile());

            // A fresh reader must see the untouched [Other] key, the replaced Col1 and the
            // Japanese value as written.
            INIFile cRead = new INIFile { FileName = szPath };
            Assert.Equal(new[] { "1", "7", "写真.dat" }, new[] { cRead.GetPrivateProfileString("Other", "Kept", ""),
                cRead.GetPrivateProfileString("Main", "Col1", ""), cRead.GetPrivateProfileString("System", "DataFilename", "") });
        }

        [Theory]
        [InlineData("-1", true, -1)]
        [InlineData("12x", false, 5)]
        [InlineData("", false, 5)]
        public void CheckNumber_IntegersOnly(string szValue, bool blNumber, int iExpected)
        {
            // iValue starts at 5, so a failed check shows it left unchanged; only a whole integer,
            // here -1, returns true and is stored.
            int iValue = 5;
            Assert.Equal(blNumber, LIBMath.CheckNumber(szValue, ref iValue));
            Assert.Equal(iExpected, iValue);
        }
    }
}
