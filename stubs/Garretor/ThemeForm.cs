// Stand-in for the company library's Garretor.Windows.ThemeForm: the forms' base, a plain Form.
using System.Windows.Forms;

namespace Garretor.Windows
{
    public class ThemeForm : Form
    {
    }
}
