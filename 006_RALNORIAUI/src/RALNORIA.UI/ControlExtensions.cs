/*
 * Runs a delegate on the thread that owns a control. Off that thread it marshals through Invoke,
 * which waits for completion, or BeginInvoke, which queues the call and returns at once; on that
 * thread the delegate runs directly.
 */
using System;
using System.Windows.Forms;

namespace RALNORIA.UI
{
    public static class ControlExtensions
    {
        public static void UIThreadBeginInvoke(this Control control, Action code)
        {
            if (control.InvokeRequired)
            {
                control.BeginInvoke(code);
            }
            else
            {
                code();
            }
        }

        public static void UIThreadInvoke(this Control control, Action code)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(code);
            }
            else
            {
                code();
            }
        }

        /// <summary>
        /// Same behaviour as UIThreadInvoke and UIThreadBeginInvoke, under shorter names.
        /// </summary>
        public static void UiInvoke(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
        public static void UiBeginInvoke(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.BeginInvoke(action);
            else
                action();
        }
    }
}
