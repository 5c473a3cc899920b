// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft keyboard (SIP) of Windows CE
// devices, which a desktop lacks. It only keeps the Enabled flag that FormMain sets.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        private bool _Enabled;
        public bool Enabled
        {
            get { return _Enabled; }
            set { _Enabled = value; }
        }
    }
}
