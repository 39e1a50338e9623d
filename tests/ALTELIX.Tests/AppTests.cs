/*
 * Checks the main window's start-up state, loading an image file into cData, the About dialog
 * hiding and restoring the main window, and several cUtil conversions. Field and Call reach
 * private members by reflection, and the other test classes import them through using static.
 * Tests run one at a time across the assembly, which matters because cData and the cRS232 buffers
 * are static and shared by every class.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ALTELIX;
using nMyControl;
using nUtil;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ALTELIX.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Reads a non-public instance field by its exact name. A wrong name makes GetField return
        /// null and the call throw, and a wrong T fails the cast.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Invokes an instance method, public or not, with args passed as they are, so event
        /// handlers are called here with a null sender and EventArgs.Empty.
        /// </summary>
        internal static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        [Fact]
        public void Start_ListsPortsAndEnablesConnectWhenThereIsOne()
        {
            using (frmMain frm = new frmMain())
            {
                frm.Show();
                string[] ports = SerialPort.GetPortNames();
                ToolStripComboBox cmbPort = Field<ToolStripComboBox>(frm, "cmbPort");
                Assert.Equal(ports, cmbPort.Items.Cast<string>().ToArray());
                Assert.Equal(ports.Length > 0, Field<CheckBox>(frm, "chkConnect").Enabled);
            }
        }

        [Fact]
        public void Open_LoadsTheImageIntoCData()
        {
            string file = Path.Combine(Path.GetTempPath(), "altelix_open_test.bin");
            byte[] image = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(file, image);
            try
            {
                cData.FullName = file;
                cFile.FileOpen(file);
                Assert.Equal(image.Length, cData.size);
                // Only the first size bytes are compared, because FileOpen copies into the
                // existing rData and records the length in size.
                Assert.Equal(image, cData.rData.Take(cData.size).ToArray());
                Assert.EndsWith("altelix_open_test.bin", cData.FileName);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void About_HidesMainWindowUntilClosed()
        {
            using (frmMain frm = new frmMain())
            {
                frm.Show();
                Call(frm, "mnuAbout_Click", null, EventArgs.Empty);
                Assert.False(frm.Visible);
                // Exactly one owned frmAbout must exist, because its Load and FormClosed handlers
                // both use Owner.
                frmAbout about = frm.OwnedForms.OfType<frmAbout>().Single();
                Assert.True(about.Visible);
                about.Close();
                Assert.True(frm.Visible);
            }
        }

        [Fact]
        public void Util_ConvertsAsItsCommentsSay()
        {
            Assert.Equal("C:\\a\\", cUtil.File_Seperate_From_FullName(0, "C:\\a\\b.bin"));
            Assert.Equal("b.bin", cUtil.File_Seperate_From_FullName(1, "C:\\a\\b.bin"));
            Assert.Equal(0x1234, cUtil.Dual_Byte_To_UInt16(0x12, 0x34));
            Assert.Equal(0xFFF0, cUtil.MyHex2UInt16("FFF0"));
            // 90061.5 s is 25 h 1 min 1.5 s, and the expected text shows the hour as 01, so whole
            // days drop out.
            Assert.Equal("01:01:01.50", cUtil.ProcessTime_Convert_to_String(90061.5f));
            Assert.Equal("2024\t03\t05\t09\t07\t02", cUtil.DateTime_String_Convert_Type_A(new DateTime(2024, 3, 5, 9, 7, 2)));
        }
    }
}
