using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using SaveFolderWindows;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SaveFolderWindows.Tests
{
    /// <summary>
    /// Runs frmMain as Program does, over a desktop file of the Win32 stand-in and folders of the test's own.
    /// Message boxes are answered (and their texts kept) by a timer on the forms' thread.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        protected const string SUFFIX = " - エクスプローラー";
        protected readonly string m_szDir = Path.Combine(Path.GetTempPath(), "sfw-" + Guid.NewGuid().ToString("N"));
        protected readonly string m_szDesktop;
        protected readonly string m_szIni = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SaveFolderWindows.ini");
        protected readonly List<string> m_aszMessages = new List<string>();
        protected readonly Queue<DialogResult> m_aAnswers = new Queue<DialogResult>();
        /// <summary>Run once on the next modal form that is not a message box.</summary>
        protected Action<Form> m_actOnDialog;
        private readonly Timer m_cTimer = new Timer { Interval = 100 };

        protected ProgramTest()
        {
            Directory.CreateDirectory(m_szDir);
            m_szDesktop = Path.Combine(m_szDir, "desktop.txt");
            File.WriteAllText(m_szDesktop, "");
            Environment.SetEnvironmentVariable("SFW_DESKTOP", m_szDesktop);
            File.Delete(m_szIni);
            m_cTimer.Tick += AnswerDialogs;
            m_cTimer.Start();
        }

        public void Dispose()
        {
            m_cTimer.Dispose();
            foreach (Form cForm in Application.OpenForms.Cast<Form>().ToList())
            {
                cForm.Dispose();
            }
            File.Delete(m_szIni);
            Directory.Delete(m_szDir, true);
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form cForm in Application.OpenForms.Cast<Form>().Where(cForm => cForm.Visible && cForm.Modal).ToList())
            {
                FieldInfo cText = cForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (cText != null)
                {
                    m_aszMessages.Add((string)cText.GetValue(cForm));
                    string szAnswer = (m_aAnswers.Count > 0 ? m_aAnswers.Dequeue() : DialogResult.OK) + "Click";
                    cForm.GetType().GetMethod(szAnswer, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)
                        .Invoke(cForm, new object[] { cForm, EventArgs.Empty });
                }
                else if (m_actOnDialog != null)
                {
                    // Run after this tick, so that the timer answers the message boxes that it brings.
                    cForm.BeginInvoke(m_actOnDialog, cForm);
                    m_actOnDialog = null;
                }
            }
        }

        /// <summary>A folder of the test's own (created unless blCreate is false).</summary>
        protected string Folder(string szName, bool blCreate = true)
        {
            string szPath = Path.Combine(m_szDir, szName);
            if (blCreate)
            {
                Directory.CreateDirectory(szPath);
            }
            return szPath;
        }

        protected static string Window(int iHandle, string szClass, string szTitle, int iShowCmd = 1,
            int iLeft = 10, int iTop = 20, int iRight = 410, int iBottom = 320)
        {
            return string.Join("\t", "0x" + iHandle.ToString("X8"), szClass, szTitle, iShowCmd, iLeft, iTop, iRight, iBottom);
        }

        protected void WriteDesktop(params string[] aszWindows)
        {
            File.WriteAllLines(m_szDesktop, aszWindows);
        }

        /// <summary>The desktop's windows, each split into its eight fields.</summary>
        protected string[][] Desktop()
        {
            return File.ReadAllLines(m_szDesktop).Select(szLine => szLine.Split('\t')).ToArray();
        }

        /// <summary>A data file of seven lines a window: name, class, top, left, width, height, show command.</summary>
        protected string WriteData(params string[] aszLines)
        {
            string szPath = Path.Combine(m_szDir, "folders.dat");
            File.WriteAllLines(szPath, aszLines, Encoding.GetEncoding("shift_jis"));
            return szPath;
        }

        protected static T Get<T>(object cForm, string szName)
        {
            return (T)cForm.GetType().GetField(szName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(cForm);
        }

        protected static void Click(object cForm, string szButton)
        {
            Get<Button>(cForm, szButton).PerformClick();
        }

        /// <summary>Starts the main window as Program does, with the data file name set.</summary>
        protected frmMain Start(string szDataFile = null)
        {
            frmMain cMain = new frmMain();
            cMain.Show();
            Application.DoEvents();
            if (szDataFile != null)
            {
                Get<TextBox>(cMain, "txtSaveFilename").Text = szDataFile;
            }
            return cMain;
        }

        protected static C1.Win.C1FlexGrid.C1FlexGrid Grid(object cForm)
        {
            return Get<C1.Win.C1FlexGrid.C1FlexGrid>(cForm, "gridFolders");
        }

        /// <summary>The grid's data rows, each as its three cells.</summary>
        protected static string[][] Rows(object cForm)
        {
            C1.Win.C1FlexGrid.C1FlexGrid cGrid = Grid(cForm);
            return Enumerable.Range(1, cGrid.Rows.Count - 1)
                .Select(iRow => new[] { (string)cGrid[iRow, 0], (string)cGrid[iRow, 1], (string)cGrid[iRow, 2] }).ToArray();
        }

        /// <summary>Selects just these data items, as the person does in the grid (item n is grid row n + 1).</summary>
        protected static void Select(object cForm, params int[] aiItems)
        {
            DataGridView cView = (DataGridView)Grid(cForm).Controls[0];
            cView.ClearSelection();
            foreach (int iItem in aiItems)
            {
                cView.Rows[iItem].Selected = true;
            }
        }

        protected static string Text(object cForm, string szControl)
        {
            return Get<Control>(cForm, szControl).Text;
        }
    }
}
