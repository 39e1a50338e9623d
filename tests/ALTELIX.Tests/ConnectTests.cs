/*
 * Checks connecting and disconnecting through chkConnect. The status label, btnUpdate and the
 * manual-check menu follow the port state, and a missing port shows an error. Repeated reconnects
 * must leave no receive thread running and no extra window.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ALTELIX.Tests.AppTests;

namespace ALTELIX.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void Connect_OpensThePortAndUncheckingClosesIt()
        {
            BoardStandIn.WithBoard((frm, board) =>
            {
                // A good connect shows the link followed by :O.K. Unchecking restores the plain
                // label and disables both controls.
                Assert.Equal(board.Link + ":O.K", Field<ToolStripLabel>(frm, "labPortStatus").Text);
                Assert.True(Field<Button>(frm, "btnUpdate").Enabled);
                Assert.True(Field<ToolStripMenuItem>(frm, "mnuManualCheck").Enabled);
                Field<CheckBox>(frm, "chkConnect").Checked = false;
                Assert.Equal("Serial Port", Field<ToolStripLabel>(frm, "labPortStatus").Text);
                Assert.False(Field<Button>(frm, "btnUpdate").Enabled);
                Assert.False(Field<ToolStripMenuItem>(frm, "mnuManualCheck").Enabled);
            });
        }

        [Fact]
        public void Connect_ToAMissingPortShowsSerialPortError()
        {
            using (frmMain frm = new frmMain())
            {
                frm.Show();
                Field<ToolStripComboBox>(frm, "cmbPort").Text = "/tmp/altelix_no_such_port";
                Field<CheckBox>(frm, "chkConnect").Checked = true;
                // The path does not exist, so opening fails: the label reads Serial Port Error and
                // btnUpdate stays disabled.
                Assert.Equal("Serial Port Error", Field<ToolStripLabel>(frm, "labPortStatus").Text);
                Assert.False(Field<Button>(frm, "btnUpdate").Enabled);
                Field<CheckBox>(frm, "chkConnect").Checked = false;
            }
        }

        [Fact]
        public void Disconnect_EndsTheReceiveThreadQuietly()
        {
            BoardStandIn.WithBoard((frm, board) =>
            {
                CheckBox chkConnect = Field<CheckBox>(frm, "chkConnect");
                for (int i = 0; i < 30; i++)
                {
                    // Read again on each of the 30 passes, because each reconnect may put a new
                    // thread there. Join returns false if that thread still runs 3 s after
                    // unchecking.
                    Thread thread = Field<Thread>(frm, "THREAD_RS232");
                    Thread.Sleep(50);
                    chkConnect.Checked = false;
                    Assert.True(thread.Join(3000), "the receive thread is still running (held by a message box?)");
                    chkConnect.Checked = true;
                }
                Assert.Single(Application.OpenForms.Cast<Form>());
            });
        }
    }
}
