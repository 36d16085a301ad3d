/*
 * Builds a Rich Text Format string from a list of pending entries. Each entry holds text, a color,
 * a font size and a flag that marks raw RTF control words. The AppendLine overloads fill a missing
 * color or size from the current defaults and always follow the text with a paragraph-break entry.
 * ToString then walks the list once, collects the distinct colors into a color table whose first
 * slot is the current default color, and wraps each entry in its own group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Jalrono.Net
{
	public class RTF : object
	{
		/// <summary>
		/// Entry tuple: the text, its color, its font size in RTF half-points, and true when the
		/// text is a raw control word that must not be escaped.
		/// </summary>
		private List<Tuple<string, Color, int, bool>> m_lLines;

		private Color m_xDefaultColor;

		private int m_iDefaultFontsize;

		public int DefaultFontsize
		{
			get
			{
				return this.m_iDefaultFontsize;
			}
			set
			{
				this.m_iDefaultFontsize = value;
			}
		}

		public Color DefaultColor
		{
			get
			{
				return this.m_xDefaultColor;
			}
			set
			{
				this.m_xDefaultColor = value;
			}
		}

		public RTF()
		{
			this.m_lLines = new List<Tuple<string, Color, int, bool>>();
			this.m_xDefaultColor = Color.Black;
			// 24 half-points is 12-point text.
			this.m_iDefaultFontsize = 24;
		}

		public void Clear()
		{
			this.m_lLines = new List<Tuple<string, Color, int, bool>>();
		}

		public void AppendLine(string sText, Color xColor, int iFontSize)
		{
			Tuple<string, Color, int, bool> xLine = new Tuple<string, Color, int, bool>(sText, xColor, iFontSize, false);
			this.m_lLines.Add(xLine);
			this.AppendNewLine();
		}

		public void AppendLine(string sText, Color xColor)
		{
			Tuple<string, Color, int, bool> xLine = new Tuple<string, Color, int, bool>(sText, xColor, this.m_iDefaultFontsize, false);
			this.m_lLines.Add(xLine);
			this.AppendNewLine();
		}

		public void AppendLine(string sText, int iFontSize)
		{
			Tuple<string, Color, int, bool> xLine = new Tuple<string, Color, int, bool>(sText, m_xDefaultColor, iFontSize, false);
			this.m_lLines.Add(xLine);
			this.AppendNewLine();
		}

		public void AppendLine(string sText)
		{
			Tuple<string, Color, int, bool> xLine = new Tuple<string, Color, int, bool>(sText, this.m_xDefaultColor, this.m_iDefaultFontsize, false);
			this.m_lLines.Add(xLine);
			this.AppendNewLine();
		}

		public void AppendNewLine()
		{
			Tuple<string, Color, int, bool> xLine = new Tuple<string, Color, int, bool>("\\par", this.m_xDefaultColor, this.m_iDefaultFontsize, true);
			this.m_lLines.Add(xLine);
		}

		public override string ToString()
		{
			string sText;
			string sBody;
			List<Color> lColors = new List<Color>();
			// The default color is seeded first, so it always takes index 0 of the color table.
			lColors.Add(this.m_xDefaultColor);
			sBody = "";
			foreach (Tuple<string, Color, int, bool> xLine in this.m_lLines)
			{
				Color xColor = xLine.Item2;
				if (!lColors.Contains(xColor))
				{
					lColors.Add(xColor);
				}
				int iColorIdx = lColors.IndexOf(xColor);
				if (!xLine.Item4)
				{
					sText = RTF._GetRtfUnicodeEscapedString(xLine.Item1);
				}
				else
				{
					sText = xLine.Item1;
				}
				// Each entry is its own group, so its color and size don't carry over to the next
				// entry; AppendLine("a{b", Color.Red) with the default black yields {\cf1\fs24
				// a\{b}{\cf0\fs24 \par}.
				sBody = sBody + "{" + string.Format("\\cf{0}\\fs{1}", iColorIdx, xLine.Item3) + " " + sText + "}";
			}
			return "{\\rtf1 " + RTF._CreateColorTable(lColors) + sBody + "}";
		}

		private static string _GetRtfUnicodeEscapedString(string sRTF)
		{
			char cChar;
			int iIdx;
			StringBuilder xBuilder = new StringBuilder();
			for (iIdx = 0; iIdx < sRTF.Length; iIdx++)
			{
				cChar = sRTF[iIdx];
				// Backslash and braces are RTF syntax, so they get a leading backslash; other
				// ASCII characters pass through unchanged.
				if (cChar == '\\' || cChar == '{' || cChar == '}')
				{
					xBuilder.Append("\\" + cChar);
				}
				else if (cChar <= '\u007F')
				{
					xBuilder.Append(cChar);
				}
				else
				{
					xBuilder.Append("\\u" + (short)cChar + "?");
				}
			}
			return xBuilder.ToString();
		}

		private static int _GetColorIdx(List<Color> lColors, Color xColor)
		{
			if (!lColors.Contains(xColor))
			{
				lColors.Add(xColor);
			}
			return lColors.IndexOf(xColor);
		}

		private static string _CreateColorTable(List<Color> lColors)
		{
			string str;
			string sColorEntry;

			str = "{\\colortbl ";
			foreach (Color xColor in lColors)
			{
				sColorEntry = string.Format("\\red{0}\\green{1}\\blue{2}", xColor.R, xColor.G, xColor.B);
				str = str + sColorEntry + ";";
			}
			return str + " }";
		}

		private static string _ToString(Color xColor)
		{
			return string.Format("\\red{0}\\green{1}\\blue{2}", xColor.R, xColor.G, xColor.B);
		}
	}
}
