/*
 * Runs delegates on a control's UI thread: UIThread queues them on the given control with
 * BeginInvoke, while UIThreadInvoke blocks with Invoke on the owner stored by Init.
 */
using System;
using System.Windows.Forms;

namespace EvdeRex.ClientApp
{
    public static class ControlExtensions
    {
        private static Control owner;

        public static void UIThread(this Control control, Action code)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(code);
            else
                code.Invoke();
        }

        /// <summary>
        /// Init must run before this, since owner stays null until then.
        /// </summary>
        public static void UIThreadInvoke(Action code)
        {
            if (owner.InvokeRequired)
                owner.Invoke(code);
            else
                code.Invoke();
        }

        internal static void Init(Control mainForm)
        {
            owner = mainForm;
        }
    }
}
