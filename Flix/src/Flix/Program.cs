/*
 * Starts the Windows Forms message loop, running frmMain as the main form.
 */
using System;
using System.Windows.Forms;

namespace Flix
{
    static class Program
    {
        [MTAThread]
        static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
