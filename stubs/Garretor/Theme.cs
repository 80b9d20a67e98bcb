// Stand-in for the company library's Garretor.Windows.Theme: one fixed light theme.
using System.Drawing;

namespace Garretor.Windows
{
    public class Theme
    {
        public static Theme CurrentTheme { get; } = new Theme();

        public Color FormForeColor { get; } = Color.Black;

        public Color FormBackColor { get; } = Color.White;
    }
}
