// Stand-in for the ActiveX wrapper AxMSCommLib.AxMSComm (MSComm serial control), which no package
// serves: an empty control, since no member of it is used.
using System.Windows.Forms;

namespace AxMSCommLib
{
    public class AxMSComm : Control
    {
    }
}
