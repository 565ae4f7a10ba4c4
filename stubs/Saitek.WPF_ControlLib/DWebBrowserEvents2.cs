// Stands in for the one event of the web browser's COM event interface that the home page handles;
// no interop package for these events is served here.
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DWebBrowserEvents2
    {
        [DispId(273)]
        void NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
    }
}
