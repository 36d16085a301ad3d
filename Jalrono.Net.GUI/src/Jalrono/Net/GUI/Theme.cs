/*
 * The theme types ThemeManager (Helper.cs) and BorderPanel use: the colour set of a theme, the
 * theme ids ThemeManager.Select switches between, and the interface of controls it re-themes.
 */
using System.Drawing;

namespace Jalrono.Net.GUI
{
	public interface ITheme
	{
		Color Border { get; }

		Color Background { get; }

		Color BackgroundBorder { get; }
	}

	public enum ETheme
	{
		Light,
		Dark
	}

	public interface IThemeableControl
	{
		bool Themed { get; set; }

		void UpdateTheme();
	}
}
