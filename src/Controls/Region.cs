using System.Windows;
using System.Windows.Forms;
using VelvaRex;
using System.Windows.Shell;
using System.Windows.Threading;
using System.IO.IsolatedStorage;
using TelvoVio;

namespace WPF.Controls
{
    public enum Region
    {
        German,
        English
    }
}
