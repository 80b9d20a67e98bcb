using System.Windows.Forms;

namespace Garretor.Dispenser.UI.UserControls.LinkWaits
{
    public class UcLinkWait : UserControl
    {
    }
}
