/*
 * Runs a serial firmware updater window that sends a .bin image to a device as framed commands
 * built by cRS232. A background thread reads port bytes into cRS232's ring buffer and parses them;
 * each complete frame sets RecFlag, and the 1 ms UI timer passes it to RS232_RECEIVE_MESSAGE on
 * the UI thread, which sets Wait_Flag. Each sender writes one command and then calls
 * RS232_Receive_Wait, which pumps UI messages until Wait_Flag is set or the timeout ends. The
 * threads and handlers share state only through the static fields of cRS232, cData and cTim. An
 * update reconnects, sends the reboot command, waits for the ready reply, then sends the size, the
 * blocks and the run command.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using nRS232;
using nMyControl;

namespace ALTELIX
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Created on each successful connect and aborted on disconnect, a failed open or form
        /// close; its loop also stops by itself once the port is no longer open.
        /// </summary>
        System.Threading.Thread THREAD_RS232 = null;
        /// <summary>
        /// Incremented once for every frame handled on the UI thread.
        /// </summary>
        public int ReceiveCount = 0;

        public frmMain()
        {
            InitializeComponent();
        }

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            frmAbout frm = new frmAbout();
            frm.Show(this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Set to boot mode before anything is sent; Find Mode and the update sequence later
            // flip this flag and reconnect.
            cRS232.BootMode = true;
            // Reuses the Find Port handler to fill the port list at start-up; it ignores both
            // arguments, so nulls are fine.
            btnFindPort_Click(null, null);
        }

        private void mnuOpen_Click(object sender, EventArgs e)
        {
            openDlg.Title = "BRASAVAN F/W Update File ...";
            openDlg.Filter = "(*.bin)|*.bin";
            // Clearing the name first means a cancelled dialog leaves it empty, so the branch
            // below is skipped and the loaded image is kept.
            openDlg.FileName = "";
            openDlg.ShowDialog();
            if (openDlg.FileName != "")
            {
                cData.FullName = openDlg.FileName;
                cFile.FileOpen(openDlg.FileName);
                DateTime lastTime = File.GetLastWriteTime(openDlg.FileName);
                // The date format has no leading zeros on month and day, and the time uses 24-hour
                // clock.
                labFileName.Text = cData.FileName + " (" + string.Format("{0:yyyy/M/d HH:mm:ss}", lastTime) + ")";
            }
        }

        private void btnFindPort_Click(object sender, EventArgs e)
        {
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            // Connect stays disabled unless at least one port exists, and the first port is
            // preselected.
            chkConnect.Enabled = false;
            cmbPort.Items.Clear();
            if (ports.Length > 0)
            {
                for (int i = 0; i < ports.Length; i++) cmbPort.Items.Add(ports[i]);
                cmbPort.SelectedIndex = 0;
                chkConnect.Enabled = true;
            }
        }
        
        private void chkConnect_CheckedChanged(object sender, EventArgs e)
        {
            // The port name is taken from the combo text, so a name typed by hand is also used.
            cData.PortName = cmbPort.Text;
            if (chkConnect.Checked)
            {
                // msc_comopen swallows open errors, so success is judged only by IsOpen below.
                cRS232.Set_RS232(true,cData.PortName);  
                if (cRS232.msc.IsOpen)
                {
                    btnFindPort.Visible = false;
                    labPortStatus.Text = cRS232.msc.PortName + ":O.K";
                    btnUpdate.Enabled = true;
                    // A new receive thread is started for each connection because the old one
                    // ended when the port closed.
                    THREAD_RS232 = new System.Threading.Thread(new System.Threading.ThreadStart(RS232_Receive_Thread_Process));  
                    THREAD_RS232.Start();
                    mnuManualCheck.Enabled = true;
                }
                else
                {
                    btnFindPort.Visible = true;
                    labPortStatus.Text = "Serial Port Error";
                    btnUpdate.Enabled = false;
                    if(THREAD_RS232 != null) THREAD_RS232.Abort();
                    mnuManualCheck.Enabled = false;
                }
            }
            else
            {
                // Closing the port makes the receive loop's IsOpen test fail, so the thread ends
                // even before the abort.
                cRS232.Set_RS232(false,cData.PortName);
                btnFindPort.Visible = true;
                labPortStatus.Text = "Serial Port";
                btnUpdate.Enabled = false;
                if(THREAD_RS232 != null) THREAD_RS232.Abort();
                mnuManualCheck.Enabled = false;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Each run clears the log, so the log shows only the current update.
            listMessage.Items.Clear();
            listMessage.Items.Add("  ");
            listMessage.Items.Add("------------ F/W Update START PROCESS ---------------");
            listMessage.Items.Add("  ");
            processDownLoad.Visible = true;
            labDownLoadPercent.Visible = true;
            processDownLoad.Value = 0;
            labDownLoadPercent.Text = "0%";
            listMessage.Items.Add("   1. Comm. Check........");
            listMessage.Items.Add("  ");
            // The result of this call is not used, so step 1 always continues.
            mnuFindMode_Click(null, null);
            // If the flag is set, it is cleared and the port is reconnected before the reboot
            // command is sent.
            if (cRS232.BootMode)
            {
                cRS232.BootMode = false;
                ControlMode_Change();
            }
            listMessage.Items.Add("   2. Device Reboot.(waiting...)");
            listMessage.Items.Add("  ");
            // The reply to the reboot command is not checked; readiness is judged only by the
            // steps below.
            Set_BootLoader_Set();
            // Cleared so that only a 0xF5 frame arriving from here on counts as ready.
            cData.IsDeviceReady = false;
            cRS232.BootMode = true;
            ControlMode_Change();
            // Any frame ends this 5000 ms wait early, but only a 0xF5 frame sets IsDeviceReady.
            RS232_Receive_Wait((5000));
            if (!cData.IsDeviceReady)
            {
                cData.IsDeviceReady = false;
                // If the device did not announce itself, one explicit ready query is sent, with a
                // 2000 ms wait.
                Bootload_Ready_Check();
            }
            if (cData.IsDeviceReady)
            {
                if (FW_Download_Process())
                {
                    listMessage.Items.Add("   4. FW Download Done.");
                    listMessage.Items.Add("  ");
                    Application_Run();
                    listMessage.Items.Add("   5. Application Run.");
                    listMessage.Items.Add("  ");
                }//if(FW_Download_Process())
                else
                {
                    listMessage.Items.Add("   4. FW Download Error.");
                    listMessage.Items.Add("  ");
                }
            }
            else
            {
                listMessage.Items.Add("   3. Device Error.");
                listMessage.Items.Add("  ");
            }
            // The progress bar and label are hidden on both success and failure.
            processDownLoad.Visible = false;
            labDownLoadPercent.Visible = false;
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (cRS232.msc.IsOpen)
            {
                cRS232.msc.Close();
            }
            if(THREAD_RS232 != null) THREAD_RS232.Abort();
        }

        /// <summary>
        /// Sends the total size first, then the image in 1024-byte blocks. For example, 2500 bytes
        /// gives 3 blocks of 1024, 1024 and 452 bytes. Each block is tried up to 3 times before the
        /// whole download fails. With no image loaded (size 0) it fails before sending anything.
        /// </summary>
        private Boolean FW_Download_Process()
        {
            int size;
            int loc = 0;
            byte[] buf = new byte[1024];

            // The && stops an empty image before the size command is sent.
            if (cData.size > 0 && Data_Size_Send(cData.size))
            {
                listMessage.Items.Add("   3. F/W Download Start.....");
                listMessage.Items.Add("  ");
            }
            else
            {
                listMessage.Items.Add("   3. F/W Initialize Error!");
                listMessage.Items.Add("  ");
                return false;
            }
            processDownLoad.Value = 0;
            labDownLoadPercent.Text = "0%";
            // Ceiling division: 2500 bytes gives 2 full blocks plus 1 for the remainder, so 3.
            int chunk = cData.size / 1024;
            if (cData.size % 1024 != 0) chunk++;
            loc = 0;
            Boolean rep = false;
            for (int i = 0; i < chunk; i++)
            {
                // Only the last block can be short; for 2048 bytes it is 2048 - 1024 = 1024, a
                // full block.
                if (i < (chunk - 1)) size = 1024;
                else size = cData.size - i * 1024;
                // loc runs through rData across all blocks, so each block continues where the last
                // one ended.
                for (int j = 0; j < size; j++) buf[j] = cData.rData[loc++];
                // Each try waits up to 2000 ms for a reply, so a block that never gets a reply
                // costs about 6 s.
                for (int k = 0; k < 3; k++)
                {
                    rep = Data_Send(size, buf);
                    if (rep) break;
                }
                if (!rep)
                {
                    listMessage.Items.Add("  ----- ERROR : F/W Initialize Error!");
                    return false;
                } 
                // The value uses the 0-based index, so 3 blocks show 0, 33 and 66 percent; it
                // never reaches 100 here.
                processDownLoad.Value = i * 100 / chunk;
                labDownLoadPercent.Text = string.Format("{0}%", processDownLoad.Value); 
            }
            return true;
        }
        private void mnuApplicationRun_Click(object sender, EventArgs e)
        {
            Application_Run();
        }

        private void btnBootSet_Click(object sender, EventArgs e)
        {
            if(Set_BootLoader_Set()) { }

        }

        private void mnuFindMode_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Changing Checked raises chkConnect_CheckedChanged, so this closes the port and stops the
        /// receive thread, waits 500 ms, then reopens and starts a new thread. If the box is
        /// unchecked, it only connects.
        /// </summary>
        public void ControlMode_Change()
        {
            if (chkConnect.Checked)
            {
                chkConnect.Checked = false;
                mDelay_ms(500);
            }
            chkConnect.Checked = true;
        }

        private void bootModeSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Set_BootLoader_Set();
        }
        
        private void findModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void bootReadyQueryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cleared first so the label reflects only a 0xF5 reply to this query.
            cData.IsDeviceReady = false;
            Bootload_Ready_Check();
            if (cData.IsDeviceReady) labMode.Text = "Boot Ready OK.";
            else labMode.Text = "Boot Ready error";
        }

        private void applicationRunToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application_Run();
        }

        private void findModeToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Boolean rep = false;
            // Any reply frame counts, because RS232_RECEIVE_MESSAGE sets Wait_Flag for every
            // command.
            rep = BootStatus_Check();
            int loc = 0;
            labMode.Text = "Mode Finding....";
            if (!rep)
            {
                // Up to five tries, each flipping BootMode and reconnecting with 500 ms on each
                // side of the reconnect.
                for (int i = 0; i < 5; i++)
                {
                    if (cRS232.BootMode) cRS232.BootMode = false;
                    else cRS232.BootMode = true;
                    chkConnect.Checked = false;
                    mDelay_ms(500);
                    chkConnect.Checked = true;
                    mDelay_ms(500);
                    rep = BootStatus_Check();
                    if (rep) break;
                    // loc counts failed tries, so success on the third try (i = 2) leaves loc at
                    // 2, and loc 5 means every try failed.
                    loc++;
                }
            }
            // Only loc 5 reaches here as an error; a first-check success leaves loc 0.
            if (loc>4) 
            {
                labMode.Text = "MODE ERROR!";
                return;
            }
            else
            {
                if (cRS232.BootMode) labMode.Text = "MODE : BOOT  " + loc.ToString();
                else labMode.Text = "MODE : APP RUN  ";
            }
        }
        private void RS232_Receive_Thread_Process()
        {
            int i;
            try
            {
                // Runs until the port closes or the thread is aborted.
                while (cRS232.msc.IsOpen)
                {
                    if (cRS232.msc.BytesToRead != 0)
                    {
                        for (i = 0; i < cRS232.msc.BytesToRead; i++)
                        {
                            // Head wraps at MaxBuffer (4096), so 4095 is followed by 0; cTim.RS232
                            // is reset per byte as an idle counter.
                            cRS232.BUF[cRS232.Head++] = (byte)cRS232.msc.ReadByte();
                            cRS232.Head %= (cRS232.MaxBuffer);
                            cTim.RS232 = 0;
                        }//for(i=0;i<msc.BytesToRead;i++)
                    }//if(msc.BytesToRead != NULL)
                    // One byte is parsed per loop pass, as long as unread bytes remain.
                    if (cRS232.Head != cRS232.Tail)
                    {
                        if (cRS232.CMD_MessageFromDevice())
                        {
                            // The last frame must be handed on by the UI timer tick first.
                            while (cRS232.RecFlag && cRS232.msc.IsOpen) System.Threading.Thread.Sleep(1);
                            // Length is little-endian at offsets 5 and 6: bytes 0x10, 0x02 give
                            // 0x0210 = 528.
                            cRS232.cmd = cRS232.CMD_RxBuf[4];
                            cRS232.size = (UInt16)(cRS232.CMD_RxBuf[5] + cRS232.CMD_RxBuf[6] * 256);
                            // The copy is capped by the declared size, by the length of data
                            // (1024), and by the buffer length minus 7. This keeps it in bounds
                            // for any size value.
                            int copyCount = Math.Min((int)cRS232.size, Math.Min(cRS232.data.Length, cRS232.CMD_RxBuf.Length - 7));
                            for (i = 0; i < copyCount; i++) cRS232.data[i] = cRS232.CMD_RxBuf[i + 7];
                            // Handing off through RecFlag lets the timer tick touch the form's
                            // controls on the UI thread.
                            cRS232.RecFlag = true;
                            cRS232.RecCNT++;
                        }//if (CMD_MessageFromDevice())
                    }//if (Head != Tail)
                    // cTim.RS232 is advanced by each timer tick and reset by each received byte;
                    // more than 100 ticks without a byte while a frame is half parsed drops that
                    // frame.
                    if ((cTim.RS232 > 100) && (cRS232.CMD_RX_STATE != 0))
                    {
                        cRS232.RS232_INIT();
                    }

                }//while(msc.IsOpen)
            }//try{
            catch
            {
                // Closing the port or aborting the thread also throws here; the message box is only
                // for a port that fails while open, such as the device being unplugged.
                if (cRS232.msc.IsOpen) MessageBox.Show("Error Message", "COMPORT ERROR!");
            }
        }

        private void tmRS232_Tick(object sender, EventArgs e)
        {
            // Clearing RecFlag first also releases the receive thread waiting to store the next
            // frame.
            if (cRS232.RecFlag)
            {
                cRS232.RecFlag = false;
                RS232_RECEIVE_MESSAGE();
            }
            cTim.RS232++;
        }

        /// <summary>
        /// Sends 0xFB with the single payload byte 0 and waits, ignoring that reply, then sends
        /// 0xFD and returns whether any frame answered it. Set_BootLoader_Set does the same with
        /// payload byte 1.
        /// </summary>
        private Boolean Application_Run()
        {
            Byte[] buf = new Byte[64];
            int size = 0;

            buf[size++] = 0;
            cRS232.RS232Command(0xFB, size, buf);
            RS232_Receive_Wait(2000);
            cRS232.RS232Command(0xFD);
            return RS232_Receive_Wait(2000);
        }

        private Boolean Data_Send(int size,byte[] inBuf)
        {
            Byte[] buf = new Byte[4096];
            int k, Loc = 0;

            // The new array is already zeroed, and Loc ends equal to size, so only the block's own
            // bytes are framed; the zero fill is not sent.
            for (k = 0; k < size; k++)
            {
                buf[Loc++] = inBuf[k];
            }
            for (k = size; k < 1024; k++)
            {
                buf[k] = 0;
            }
            // A 1024-byte block becomes a 1032-byte frame: 7 header bytes, the block, and 1
            // checksum byte.
            cRS232.RS232Command(0xF1, Loc, buf);
            return RS232_Receive_Wait(2000);
        }
        private Boolean Data_Size_Send(int size)
        {
            Byte[] buf = new Byte[4096];
            Byte[] lenByte = new byte[4];
            int Loc = 0;
            uint len = (uint)size;


            // BitConverter uses the machine's byte order, which is little-endian on x86, so 2500
            // (0x09C4) is sent as C4 09 00 00.
            lenByte = BitConverter.GetBytes(len);
            for (int j = 0; j < 4; j++) buf[Loc++] = lenByte[j];
            cRS232.RS232Command(0xF0, Loc, buf);
            // The size command gets 5000 ms to answer, longer than the 2000 ms allowed for a
            // block.
            return RS232_Receive_Wait(5000);
        }

        /// <summary>
        /// Polls in 10 ms steps, WiatTime_ms / 10 of them, so 2000 gives 200 steps. DoEvents lets
        /// the timer tick run RS232_RECEIVE_MESSAGE, which sets Wait_Flag. Any frame ends the wait,
        /// whatever its command. Below 20 ms only one step runs.
        /// </summary>
        private Boolean RS232_Receive_Wait(int WiatTime_ms)
        {
            // Cleared before waiting so that an earlier reply cannot satisfy this wait.
            cRS232.Wait_Flag = false;
            
            int cnt = 10;
            int w = (WiatTime_ms/cnt);
            int i = 0;

            while (true)
            {
                System.Windows.Forms.Application.DoEvents();      
                mDelay_ms(cnt);
                i++;
                if (i >= w) break;
                if (cRS232.Wait_Flag) break;
            }

            if (cRS232.Wait_Flag) return true;
            else return false;
        }
        
        /// <summary>
        /// Busy-waits at least inVal ms. DoEvents inside can run other handlers, including the
        /// timer tick and menu clicks, before it returns.
        /// </summary>
        public void mDelay_ms(long inVal)      // Ms단위 Delay 0.XX (CLOCK에 따라 차이 발생)
        {
            DateTime CTime1 = DateTime.Now;
            DateTime CTime2 = CTime1.AddMilliseconds((int)inVal);

            while (CTime2 >= CTime1)
            {
                //Delay 동작 중 프로그램 정상 동작을 위해 HOST에게 메세지처리를
                //우선수행하도록 OS에게 양보
                System.Windows.Forms.Application.DoEvents();
                CTime1 = DateTime.Now;
            }
        }

        public void RS232_RECEIVE_MESSAGE()
        {
            ReceiveCount++;
            // Every frame ends a pending RS232_Receive_Wait; only 0xF5 also marks the device ready
            // and writes a log line.
            cRS232.Wait_Flag = true;
            switch (cRS232.cmd)
            {
                case 0xF5:
                    cData.IsDeviceReady = true;
                    listMessage.Items.Add("     ---- Device Ready : OK ----");
                    listMessage.Items.Add("  ");
                    break;

                case 0xF4:
                    cRS232.Wait_Flag = true;
                    break;

                case 0xF3:
                    cRS232.Wait_Flag = true;
                    break;
            }
        }

        private Boolean Set_BootLoader_Set()
        {
            Byte[] buf = new Byte[64];
            int size = 0;

            buf[size++] = 1;
            cRS232.RS232Command(0xFB, size, buf);
            RS232_Receive_Wait(2000);
            cRS232.RS232Command(0xFD);
            return RS232_Receive_Wait(2000);
        }
       private Boolean BootStatus_Check()
        {
            // Sends 0xFC with no payload; true means some frame came back within 2000 ms.
            cRS232.RS232Command(0xFC);
            return RS232_Receive_Wait(2000);
        }
        private Boolean Bootload_Ready_Check()
        {
            // Sends 0xF5 with no payload; IsDeviceReady is set only if the reply frame's command
            // is also 0xF5.
            cRS232.RS232Command(0xF5);
            return RS232_Receive_Wait(2000);

        }

    }
}// namespace
