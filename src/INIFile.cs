/*
 * Keeps an INI file's [section] and key=value lines in memory as three-string arrays in file
 * order, and writes them back in one pass. Setting FileName reloads the list from that file as
 * UTF-8. GetPrivateProfileString and WritePrivateProfileString then read and change only the
 * in-memory list. WriteINIFile rewrites the whole file, grouped by section. Sections and keys
 * match without regard to case everywhere.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace nsSDJINIFile
{
    /// <summary>
    /// INIファイル（[Section] と key=value の行）の読み書き
    /// 値はメモリー上で変更し、WriteINIFile でまとめてファイルに書き込む
    /// </summary>
    public class INIFile
    {
        /// <summary>
        /// Target of both loading (via FileName) and WriteINIFile; while it is empty, WriteINIFile
        /// fails and returns false.
        /// </summary>
        private string m_szFileName = "";

        /// <summary>
        /// セクション、キー、値の組（ファイル上の順）
        /// </summary>
        private List<string[]> m_aszEntries = new List<string[]>();

        /// <summary>
        /// INIファイル名（設定すると、ファイルがあればその内容を読み込む）
        /// </summary>
        public string FileName
        {
            get { return m_szFileName; }
            set
            {
                m_szFileName = value;
                // Cleared first so entries from a previous file never survive a rename; when the
                // file does not exist the list stays empty and every lookup returns its default.
                m_aszEntries.Clear();
                if (File.Exists(m_szFileName))
                {
                    // Key lines before any header get the section "", which
                    // WritePrivateProfileString cannot create but WriteINIFile writes back as
                    // "[]".
                    string szSection = "";
                    foreach (string szLine in File.ReadAllLines(m_szFileName, Encoding.UTF8))
                    {
                        string szTrimmed = szLine.Trim();
                        int iEqual = szTrimmed.IndexOf('=');
                        // The header test runs before the '=' test, so "[a=b]" is a section; lines
                        // with no '=' or one at position 0 are dropped.
                        if (szTrimmed.StartsWith("[") && szTrimmed.EndsWith("]"))
                        {
                            szSection = szTrimmed.Substring(1, szTrimmed.Length - 2).Trim();
                        }
                        else if (iEqual > 0)
                        {
                            // Split at the first '=' only: "Path=C:\a=b" gives key "Path" and
                            // value "C:\a=b"; a repeated key is stored twice and lookups see the
                            // first.
                            m_aszEntries.Add(new string[] { szSection, szTrimmed.Substring(0, iEqual).Trim(),
                                szTrimmed.Substring(iEqual + 1).Trim() });
                        }
                    }
                }
            }
        }

        private string[] FindEntry(string szSection, string szKey)
        {
            // Returns the first match or null; that null is what the getter turns into the default
            // and the setter into an append.
            return m_aszEntries.Find(aszEntry =>
                string.Equals(aszEntry[0], szSection, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(aszEntry[1], szKey, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 値を取得する
        /// </summary>
        /// <returns>値（ファイル、セクション、キーのいずれかがなければ szDefault）</returns>
        public string GetPrivateProfileString(string szSection, string szKey, string szDefault)
        {
            string[] aszEntry = FindEntry(szSection, szKey);
            return aszEntry == null ? szDefault : aszEntry[2];
        }

        /// <summary>
        /// 値を設定する（ファイルへは WriteINIFile で書き込む）
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool WritePrivateProfileString(string szSection, string szKey, string szValue)
        {
            // Keys containing '=' are refused because loading splits at the first '=' and would
            // cut such a key; values may contain '='.
            if (string.IsNullOrEmpty(szSection) || string.IsNullOrEmpty(szKey) || szKey.Contains("="))
            {
                return false;
            }
            string[] aszEntry = FindEntry(szSection, szKey);
            if (aszEntry == null)
            {
                // Appended at the end of the list, yet still written under its section, because
                // WriteINIFile groups entries by section.
                m_aszEntries.Add(new string[] { szSection, szKey, szValue ?? "" });
            }
            else
            {
                aszEntry[2] = szValue ?? "";
            }
            return true;
        }

        /// <summary>
        /// すべてのセクションと値をファイルに書き込む
        /// </summary>
        /// <returns>true:成功 false:失敗</returns>
        public bool WriteINIFile()
        {
            try
            {
                StringBuilder sbText = new StringBuilder();
                // Distinct keeps the order in which sections first appear, and writes each section
                // name with the casing of its first entry.
                foreach (string szSection in m_aszEntries.Select(aszEntry => aszEntry[0]).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    sbText.AppendLine("[" + szSection + "]");
                    // Every section scans the whole list, so keys keep their relative order within
                    // the section wherever they were added.
                    foreach (string[] aszEntry in m_aszEntries)
                    {
                        if (string.Equals(szSection, aszEntry[0], StringComparison.OrdinalIgnoreCase))
                        {
                            sbText.AppendLine(aszEntry[1] + "=" + aszEntry[2]);
                        }
                    }
                    sbText.AppendLine();
                }
                // UTF-8 without a byte order mark; the UTF-8 reader in FileName accepts the file
                // either with or without one.
                File.WriteAllText(m_szFileName, sbText.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as an empty file name or a locked file, is reported only as
                // false.
                return false;
            }
        }
    }
}
