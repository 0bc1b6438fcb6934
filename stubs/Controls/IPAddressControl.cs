// Stand-in for the outside IPAddressControlLib.IPAddressControl, which no package serves: a text
// box whose Text is the dotted address, with the members frmTerminal.Designer sets.
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
    }
}
