using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// Real mouse and keyboard input through the X server's XTEST extension, so that Windows Forms
    /// receives it as it would from a user.
    /// </summary>
    public static class Ui
    {
        private const string X11 = "libX11.so.6";
        private const string Xtst = "libXtst.so.6";
        private static readonly IntPtr Display = XOpenDisplay(IntPtr.Zero);

        [DllImport(X11)]
        private static extern IntPtr XOpenDisplay(IntPtr name);

        [DllImport(X11)]
        private static extern int XFlush(IntPtr display);

        [DllImport(X11)]
        private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);

        [DllImport(Xtst)]
        private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);

        [DllImport(Xtst)]
        private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);

        [DllImport(Xtst)]
        private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

        public const int ControlL = 0xffe3;
        public const int Down = 0xff54;

        /// <summary>
        /// Clicks a point of the control with the button (1 left, 3 right), holding the keys given
        /// as X keysyms.
        /// </summary>
        public static void Click(Control control, Point point, uint button = 1, params int[] held)
        {
            Point screen = control.PointToScreen(point);
            XTestFakeMotionEvent(Display, -1, screen.X, screen.Y, IntPtr.Zero);
            Pump();
            Press(held, true);
            Pump();
            XTestFakeButtonEvent(Display, button, true, IntPtr.Zero);
            XTestFakeButtonEvent(Display, button, false, IntPtr.Zero);
            Pump();
            Press(held, false);
            Pump();
        }

        /// <summary>
        /// Types the keys (X keysyms) as one chord: all pressed in order, then released.
        /// </summary>
        public static void Chord(params int[] keysyms)
        {
            Press(keysyms, true);
            Array.Reverse(keysyms);
            Press(keysyms, false);
            Pump();
        }

        private static void Press(int[] keysyms, bool press)
        {
            foreach (int keysym in keysyms)
            {
                XTestFakeKeyEvent(Display, XKeysymToKeycode(Display, (IntPtr)keysym), press, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Handles pending window messages for a while, so that sent input and queued calls are done.
        /// </summary>
        public static void Pump()
        {
            XFlush(Display);
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 150)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }
    }
}
