/*
 * Enables visual styles and GDI text rendering before any form is created, then runs frmMain as
 * the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace ALTELIX
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
