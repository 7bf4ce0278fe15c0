using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RTE.Tests
{
    /// <summary>
    /// Drives forms as a user does: shows them, clicks controls with the mouse messages a click
    /// sends, and answers the next modal dialog from a timer of the dialog's own message loop.
    /// </summary>
    internal static class Ui
    {
        public const int WM_MOUSEMOVE = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;

        public static void Show(Form form)
        {
            form.Show();
            Pump();
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Presses and releases the left button over the point of the control (its centre by default).
        /// </summary>
        public static void Click(Control control, Point? at = null)
        {
            Point point = at ?? new Point(control.Width / 2, control.Height / 2);
            Mouse(control, WM_LBUTTONDOWN, point);
            Mouse(control, WM_LBUTTONUP, point);
            Pump();
        }

        /// <summary>
        /// Sends the control a mouse message at the point, with the left button down but on its release.
        /// </summary>
        public static void Mouse(Control control, int msg, Point point)
        {
            IntPtr position = (IntPtr)((point.Y << 16) | (point.X & 0xFFFF));
            Send(control, msg, msg == WM_LBUTTONUP ? IntPtr.Zero : (IntPtr)1, position);
        }

        public static Point Centre(Rectangle bounds)
        {
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        private static void Send(Control control, int msg, IntPtr wParam, IntPtr lParam)
        {
            object[] args = { Message.Create(control.Handle, msg, wParam, lParam) };
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, args);
        }

        /// <summary>
        /// Hands the next modal dialog that opens to answer, which fills it in or presses a button.
        /// </summary>
        public static void AnswerNextDialog(Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && form.Visible)
                    {
                        timer.Dispose();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// The first control of type T under root that matches.
        /// </summary>
        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                T found = child as T != null && match((T)child) ? (T)child : Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
