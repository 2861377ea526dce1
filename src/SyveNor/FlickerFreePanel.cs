/*
 * A Panel that paints as one composited window and ignores the scroll and menu-init messages it
 * receives, which keeps scrolling a hosted list from flickering.
 */
using System.Windows.Forms;

namespace SyveNor
{
    public partial class FlickerFreePanel : Panel
    {
        public FlickerFreePanel()
        {
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cParams = base.CreateParams;
                cParams.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cParams;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Changing Msg to 0 turns the message into WM_NULL before base handling, so the panel
            // takes no action on it.
            if (m.Msg == 0x0115 || m.Msg == 0x0116) //WM_VSCROLL || WM_INITMENU
            {
                // Overriden for a flcicker-free scrollbar for the filteredOLV
                m.Msg = 0x0000;
            }
            base.WndProc(ref m);
        }
    }
}
