/*
 * Builds an RTF document from a list of text runs, each holding its text, color, font size and a
 * flag saying whether it is already RTF markup. The AppendLine overloads add an unescaped run,
 * taking the default color or size where they are omitted, and then AppendNewLine adds a
 * pre-escaped paragraph break. ToString walks the runs in order and collects their distinct colors
 * into a table whose first entry is the current default color. It escapes plain text and wraps
 * each run in its own color and size group.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;


namespace Jalrono.Net
{
    public class RTF
    {
        /// <summary>
        /// Each entry is one run; when Item4 is true, ToString emits Item1 as it stands instead of
        /// escaping it.
        /// </summary>
        List<Tuple<string, Color, int, bool>> m_lLines; //text, color, fontsize, already escaped
        private Color m_xDefaultColor;
        private int m_iDefaultFontsize;

        public RTF()
        {
            m_lLines = new List<Tuple<string, Color, int, bool>>();
            m_xDefaultColor = Color.Black;
            m_iDefaultFontsize = 24;
        }

        public void Clear()
        {
            // Only the runs are discarded; the default color and font size keep their values.
            m_lLines = new List<Tuple<string, Color, int, bool>>();
        }

        public void AppendLine(string sText, Color xColor, int iFontSize) {
            Tuple<string, Color, int, bool> tTuple;
            tTuple = new Tuple<string, Color, int, bool>(sText, xColor, iFontSize, false);
            m_lLines.Add(tTuple);
            // Every line ends with its own break run, so two AppendLine calls give two paragraphs.
            this.AppendNewLine();
        }

        public void AppendLine(string sText, Color xColor) {
            Tuple<string, Color, int, bool> tTuple;
            tTuple = new Tuple<string, Color, int, bool>(sText, xColor, m_iDefaultFontsize, false);
            m_lLines.Add(tTuple);
            this.AppendNewLine();
        }

        public void AppendLine(string sText, int iFontSize) {
            Tuple<string, Color, int, bool> tTuple;
            tTuple = new Tuple<string, Color, int, bool>(sText, m_xDefaultColor, iFontSize, false);
            m_lLines.Add(tTuple);
            this.AppendNewLine();
        }

        public void AppendLine(string sText) {
            Tuple<string, Color, int, bool> tTuple;
            tTuple = new Tuple<string, Color, int, bool>(sText, m_xDefaultColor, m_iDefaultFontsize, false);
            m_lLines.Add(tTuple);
            this.AppendNewLine();
        }
        

        public void AppendNewLine()
        {
            Tuple<string, Color, int, bool> tTuple;
            // The break takes the default color and size in force at this call, not those in force
            // when ToString runs.
            tTuple = new Tuple<string, Color, int, bool>(@"\par", m_xDefaultColor, m_iDefaultFontsize, true);
            m_lLines.Add(tTuple);
        }

        public int DefaultFontsize {
            get
            {
                return m_iDefaultFontsize;
            }
            set
            {
                m_iDefaultFontsize = value;
            }
        }

        public Color DefaultColor
        {
            get
            {
                return m_xDefaultColor;
            }
            set
            {
                m_xDefaultColor = value;
            }
        }

        /// <summary>
        /// Example: with a black default and AppendLine("a{b", Color.Red), the runs are "a{b" in
        /// red and \par in black, giving {\rtf1 {\colortbl \red0\green0\blue0;\red255\green0\blue0;
        /// }{\cf1\fs24 a\{b}{\cf0\fs24 \par}}.
        /// </summary>
        public override string ToString()
        {
            List<Color> lColors = new List<Color>();
            lColors.Add(m_xDefaultColor);
            string sResult = "";
            foreach (Tuple<string, Color, int, bool> tInfo in m_lLines)
            {
                Color xColor = tInfo.Item2;
                // This uses System.Drawing.Color equality, so a named color and an ARGB color with
                // the same channels get separate table entries.
                if (!lColors.Contains(xColor))
                {
                    lColors.Add(xColor);
                }
                int iColorIdx = lColors.IndexOf(xColor);
                string sRTFEsc;
                if (!tInfo.Item4)
                {
                    sRTFEsc = _GetRtfUnicodeEscapedString(tInfo.Item1);
                }
                else
                {
                    sRTFEsc = tInfo.Item1;
                }
                // \fs counts half-points, so the default of 24 gives 12 point text.
                sResult += @"{" + string.Format(@"\cf{0}\fs{1}", iColorIdx, tInfo.Item3) + @" " + sRTFEsc + @"}";
            }
            
            return @"{\rtf1 " + _CreateColorTable(lColors) + sResult + @"}";
        }

        static private string _GetRtfUnicodeEscapedString(string sRTF)
        {

            StringBuilder sbRet = new StringBuilder();
            int iIndex = 0;
            // An empty string skips the loop and yields an empty result; a null string throws at
            // .Length.
            if (0 < sRTF.Length)
            {
                do
                {
                    char c = sRTF[iIndex];
                    // Backslash and both braces are RTF control characters, so each gets a
                    // backslash prefix.
                    if (c == '\\' || c == '{' || c == '}')
                    {
                        sbRet.Append(@"\" + c);
                    }
                    else if (c <= 127)
                    {
                        sbRet.Append(c);
                    }
                    else
                    {
                        sbRet.Append(@"\u" + (short)c + "?");
                    }
                    iIndex++;
                }
                while (iIndex < sRTF.Length);
            }
            return sbRet.ToString();
        }

        /// <summary>
        /// Adds the color if it is absent and returns its zero-based position, the same lookup
        /// ToString does inline.
        /// </summary>
        static private int _GetColorIdx(List<Color> lColors, Color xColor)
        {
            if (!lColors.Contains(xColor))
            {
                lColors.Add(xColor);
            }
            return lColors.IndexOf(xColor);
        }

        private static string _CreateColorTable(List<Color> lColors)
        {
            // Entries are separated by semicolons in list order, so a run's \cf index equals its
            // color's position in lColors.
            string sRet = @"{\colortbl ";
            foreach (Color xColor in lColors)
            {

                string sRTF = string.Format(@"\red{0}\green{1}\blue{2}", xColor.R, xColor.G, xColor.B);
                sRet += sRTF + @";";
            }
            return sRet + @" }";
        }

        /// <summary>
        /// Formats one color with the same channel syntax as a color table entry, but without the
        /// trailing semicolon.
        /// </summary>
        static private string _ToString(Color xColor)
        {
            return string.Format(@"\red{0}\green{1}\blue{2}", xColor.R, xColor.G, xColor.B);
        }
    }
}
#pragma warning restore 1591
