/*
 * Parses a whole string as a signed 32-bit integer and reports whether it succeeded.
 */
using System.Globalization;

namespace nsSELTALIAMath
{
    /// <summary>
    /// 数値関係の関数
    /// </summary>
    public class LIBMath
    {
        /// <summary>
        /// 文字列が整数（負の数を含む）かどうかを調べる
        /// </summary>
        /// <param name="szValue">調べる文字列</param>
        /// <param name="iValue">整数の場合はその値</param>
        /// <returns>true:整数 false:整数ではない（iValue は変えない）</returns>
        public static bool CheckNumber(string szValue, ref int iValue)
        {
            int iResult;
            // Invariant culture with only a leading sign: "-12" and "+7" pass, while " 5",
            // "1,000", "1.5" and "2147483648" (overflow) all fail.
            if (int.TryParse(szValue, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out iResult))
            {
                // On failure iValue is left as it was, so a caller can preload it with a default.
                iValue = iResult;
                return true;
            }
            return false;
        }
    }
}
