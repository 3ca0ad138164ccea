using System.Windows.Forms;

namespace cycling
{
    public class my_panel : System.Windows.Forms.Panel
    {
        // SetStyle is protected on Control; this panel lets its form call it.
        public new void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }
    }
}
