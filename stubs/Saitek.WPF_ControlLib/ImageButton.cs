// Stand-in for the host library's image button: a plain WPF button.
using System.Windows.Controls;

namespace Saitek.WPF_ControlLib
{
    public class ImageButton : Button
    {
    }
}
