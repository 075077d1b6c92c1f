/*
 * Starts the Windows Forms application on an STA thread with visual styles enabled, then runs
 * MainForm as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace FontTex1Bit
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
