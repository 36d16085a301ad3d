/*
 * Shared WinForms helpers and a global theme registry. Helper finds or creates a ListView group by
 * header text, and DoubleBufferedPanel repaints without flicker. The Rx classes hold one static
 * palette, with brushes and pens built from those colors once at type initialization. ThemeManager
 * maps each ETheme to a fixed ITheme instance and keeps the current choice in static fields.
 * Controls register with AddControl, Select swaps the theme and asks each themed control to
 * refresh, and RemoveControl stops later notices.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable 1591

namespace Jalrono.Net.GUI
{
	public class Helper
	{
		/// <summary>
		/// Scans the groups in order and returns the first whose header equals sName, so repeated
		/// calls with one name reuse a single group instead of stacking duplicates.
		/// </summary>
		public static ListViewGroup GetUniqueGroup(ListView xListView, string sName)
		{
			foreach (ListViewGroup result in xListView.Groups)
			{
				if (result.Header == sName)
				{
					return result;
				}
			}
			// No header matched, so a new group with this header is added, and the same object is
			// returned by later lookups.
			return xListView.Groups.Add("", sName);
		}
	}

	public class DoubleBufferedPanel : Panel
	{
		/// <summary>
		/// Double buffering draws off-screen to avoid flicker, and ResizeRedraw repaints the whole
		/// panel on every resize rather than only newly exposed areas.
		/// </summary>
		public DoubleBufferedPanel()
		{
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
		}
	}

	public class RxColors
	{
		public static Color TabButtonSelected = Color.FromArgb(99, 190, 235);

		public static Color TabButtonNormal = Color.FromArgb(179, 219, 244);

		public static Color TabButtonHighlight = Color.FromArgb(132, 206, 238);

		public static Color BorderColor = Color.FromArgb(160, 175, 195);

		public static Color DorbemexBlue = Color.FromArgb(78, 155, 239);

		public static Color DorbemexLightBlue = Color.FromArgb(88, 165, 249);

		/// <summary>
		/// The first argument is the alpha channel, so these two variants are the same blue at
		/// partial opacity.
		/// </summary>
		public static Color DorbemexBlue40 = Color.FromArgb(40, 78, 155, 239);

		public static Color DorbemexBlue80 = Color.FromArgb(80, 78, 155, 239);

		public static Color DorbemexBlueHover = Color.FromArgb(121, 172, 239);

		public static Color DorbemexBluePressed = Color.FromArgb(81, 129, 239);

		public static Color DorbemexSuccessGreen = Color.FromArgb(67, 191, 67);

		public static Color DorbemexFailRed = Color.FromArgb(188, 6, 19);

		public static Color DorbemexComputingOrange = Color.FromArgb(237, 119, 0);

		public static Color DorbemexWhite = Color.FromArgb(250, 250, 250);

		public static Color DorbemexWhiteBright = Color.FromArgb(253, 253, 253);

		public static Color DorbemexBorder = Color.LightGray;
	}

	public class RxBrushes
	{
		/// <summary>
		/// Each brush and pen is created once from the matching RxColors field and shared by every
		/// caller.
		/// </summary>
		public static Brush DorbemexBlue = new SolidBrush(RxColors.DorbemexBlue);

		public static Brush DorbemexLightBlue = new SolidBrush(RxColors.DorbemexLightBlue);

		public static Brush DorbemexBlue40 = new SolidBrush(RxColors.DorbemexBlue40);

		public static Brush DorbemexBlue80 = new SolidBrush(RxColors.DorbemexBlue80);

		public static Brush DorbemexBlueHover = new SolidBrush(RxColors.DorbemexBlueHover);

		public static Brush DorbemexBluePressed = new SolidBrush(RxColors.DorbemexBluePressed);

		public static Brush DorbemexWhite = new SolidBrush(RxColors.DorbemexWhite);

		public static Brush DorbemexWhiteBright = new SolidBrush(RxColors.DorbemexWhiteBright);

		public static Brush DorbemexBorder = new SolidBrush(RxColors.DorbemexBorder);
	}

	public class RxPen
	{
		public static Pen DorbemexBlue = new Pen(RxColors.DorbemexBlue);

		public static Pen DorbemexLightBlue = new Pen(RxColors.DorbemexLightBlue);

		public static Pen DorbemexBlue40 = new Pen(RxColors.DorbemexBlue40);

		public static Pen DorbemexBlue80 = new Pen(RxColors.DorbemexBlue80);

		public static Pen DorbemexBlueHover = new Pen(RxColors.DorbemexBlueHover);

		public static Pen DorbemexBluePressed = new Pen(RxColors.DorbemexBluePressed);

		public static Pen DorbemexWhite = new Pen(RxColors.DorbemexWhite);

		public static Pen DorbemexWhiteBright = new Pen(RxColors.DorbemexWhiteBright);

		public static Pen DorbemexBorder = new Pen(RxColors.DorbemexBorder);
	}

	public class LightTheme : ITheme
	{
		public virtual Color Border
		{
			get
			{
				return Color.LightGray;
			}
		}

		public virtual Color Background
		{
			get
			{
				return Color.White;
			}
		}

		public virtual Color BackgroundBorder
		{
			get
			{
				return Color.FromArgb(250, 250, 250);
			}
		}
	}

	public class DarkTheme : ITheme
	{
		public virtual Color Border
		{
			get
			{
				return Color.Black;
			}
		}

		public virtual Color Background
		{
			get
			{
				return Color.Black;
			}
		}

		public virtual Color BackgroundBorder
		{
			get
			{
				return Color.FromArgb(40, 40, 40);
			}
		}
	}

	public class ThemeManager
	{
		private static ITheme sm_xTheme;

		private static ETheme sm_eTheme;

		/// <summary>
		/// Filled in the static constructor with one instance per theme, so Select only swaps
		/// references and never builds a theme.
		/// </summary>
		private static Dictionary<ETheme, ITheme> sm_xDict;

		private static List<IThemeableControl> sm_lControls;

		public static ITheme Theme
		{
			get
			{
				return sm_xTheme;
			}
			set
			{
				// Setting this changes only the theme object; ThemeID stays as it was and
				// registered controls are not notified, unlike Select.
				sm_xTheme = value;
			}
		}

		public static ETheme ThemeID
		{
			get
			{
				return sm_eTheme;
			}
			set
			{
				sm_eTheme = value;
			}
		}

		/// <summary>
		/// Matches the Light selection made in the static constructor.
		/// </summary>
		public static ETheme DefaultTheme
		{
			get
			{
				return ETheme.Light;
			}
		}

		static ThemeManager()
		{
			sm_xDict = new Dictionary<ETheme, ITheme>();
			sm_lControls = new List<IThemeableControl>();
			sm_xDict[ETheme.Light] = new LightTheme();
			sm_xDict[ETheme.Dark] = new DarkTheme();
			sm_eTheme = ETheme.Light;
			sm_xTheme = sm_xDict[sm_eTheme];
		}

		public static void Select(ETheme eTheme)
		{
			sm_eTheme = eTheme;
			// An ETheme value with no dictionary entry throws KeyNotFoundException, and by then
			// sm_eTheme already holds the new value.
			sm_xTheme = sm_xDict[eTheme];
			// Controls whose Themed flag is false stay registered but are skipped; a control added
			// twice is updated twice.
			foreach (IThemeableControl xControl in sm_lControls)
			{
				if (xControl.Themed)
				{
					xControl.UpdateTheme();
				}
			}
		}

		public static void AddControl(IThemeableControl xControl)
		{
			sm_lControls.Add(xControl);
		}

		public static void RemoveControl(IThemeableControl xControl)
		{
			// List.Remove drops only the first matching entry and silently ignores a control that
			// was never added.
			sm_lControls.Remove(xControl);
		}
	}
}
