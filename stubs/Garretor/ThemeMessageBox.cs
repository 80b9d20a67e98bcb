// Stand-in for the company library's Garretor.Windows.Themes.ThemeMessageBox: shows a plain MessageBox.
using System.Windows.Forms;

namespace Garretor.Windows.Themes
{
    public class ThemeMessageBox
    {
        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, string.Empty, buttons, icon);
        }
    }
}
