/*
 * Starts the Board program under mono with a link path and an output file unique to each instance,
 * and waits for the link to appear. Dispose kills the process and deletes both files. WithBoard
 * creates the board before the main window, so the link already exists when connecting. The using
 * blocks dispose the window first, then the board.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ALTELIX.Tests.AppTests;

namespace ALTELIX.Tests
{
    /// <summary>
    /// Runs the board stand-in from stubs/ on a link of the test's own, and stops it on Dispose.
    /// </summary>
    public sealed class BoardStandIn : IDisposable
    {
        public readonly string Link = Path.Combine(Path.GetTempPath(), "altelix_board_" + Guid.NewGuid().ToString("N"));
        public readonly string OutFile;
        readonly Process process;

        public BoardStandIn()
        {
            OutFile = Link + ".bin";
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/Board/bin/Debug/net48/Board.exe"));
            process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Link + " " + OutFile) { UseShellExecute = false });
            // Polls for the link up to 100 times at 100 ms intervals, about ten seconds in all.
            for (int i = 0; i < 100 && !File.Exists(Link); i++) Thread.Sleep(100);
            Assert.True(File.Exists(Link), "the board stand-in did not start");
        }

        /// <summary>
        /// Runs job with the main window shown and connected to a new stand-in; disconnects after.
        /// </summary>
        public static void WithBoard(Action<frmMain, BoardStandIn> job)
        {
            using (BoardStandIn board = new BoardStandIn())
            using (frmMain frm = new frmMain())
            {
                frm.Show();
                // The link is typed into the box as text rather than picked from its items.
                Field<ToolStripComboBox>(frm, "cmbPort").Text = board.Link;
                Field<CheckBox>(frm, "chkConnect").Checked = true;
                try
                {
                    job(frm, board);
                }
                finally
                {
                    // Runs in finally so the port is closed even when job fails, and before the
                    // board process is killed.
                    Field<CheckBox>(frm, "chkConnect").Checked = false;
                }
            }
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.WaitForExit();
            File.Delete(Link);
            File.Delete(OutFile);
        }
    }
}
