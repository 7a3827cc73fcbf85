/*
 * Subclasses the WinForms tab control to add an extra extended style to its creation parameters;
 * both Select members only forward to the base class.
 */
using System.Windows.Forms;

namespace _tortaNor {
    public class TabControl : System.Windows.Forms.TabControl {
        protected override CreateParams CreateParams {
            get
            {
                // Stops TabPage flicker.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        /// <summary>
        /// This hides the base method rather than overriding it.
        /// </summary>
        public new void Select() {
            base.Select();
        }
        protected override void Select(bool directed, bool forward) {
            base.Select(directed,forward);
        }
    }
}
