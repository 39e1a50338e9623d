/*
 * Checks the cRS232 frame parser directly, then the image download and the mode queries against
 * the Board program. Frame builds a frame in the same layout as Board's Send, taking the checksum
 * from cRS232.Bcc_Check over every byte but the last. Receive places the frames into the static
 * ring and drains it through CMD_MessageFromDevice, so the parser tests need no port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using nMyControl;
using nRS232;
using Xunit;
using static ALTELIX.Tests.AppTests;

namespace ALTELIX.Tests
{
    public class ReceiveTests
    {
        static byte[] Frame(byte cmd, params byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 8];
            cRS232.STX1.CopyTo(frame, 0);
            frame[4] = cmd;
            frame[5] = (byte)(payload.Length % 256);
            frame[6] = (byte)(payload.Length / 256);
            payload.CopyTo(frame, 7);
            frame[frame.Length - 1] = (byte)cRS232.Bcc_Check(frame.Length - 1, frame);
            return frame;
        }

        /// <summary>
        /// Puts the bytes into the ring at Head and parses them as the receive thread does; returns
        /// a copy of CMD_RxBuf for each frame recognised.
        /// </summary>
        static List<byte[]> Receive(UInt16 start, params byte[][] frames)
        {
            cRS232.Head = cRS232.Tail = start;
            cRS232.RS232_INIT();
            foreach (byte b in frames.SelectMany(f => f))
            {
                // Head advances modulo MaxBuffer. With a start of MaxBuffer - 10, a 28-byte frame
                // fills the last 10 slots and then slots 0 to 17.
                cRS232.BUF[cRS232.Head++] = b;
                cRS232.Head %= cRS232.MaxBuffer;
            }
            List<byte[]> found = new List<byte[]>();
            // The loop ends only once the parser has moved Tail up to Head. Each hit is cloned so
            // the list holds its own copy.
            while (cRS232.Head != cRS232.Tail)
            {
                if (cRS232.CMD_MessageFromDevice()) found.Add((byte[])cRS232.CMD_RxBuf.Clone());
            }
            return found;
        }

        [Fact]
        public void Parser_RecognisesWholeFramesAndDropsBadChecksums()
        {
            byte[] bad = Frame(0xF4, 9);
            // Raising the last byte breaks the checksum, so only three of the four frames come
            // back.
            bad[bad.Length - 1]++;
            List<byte[]> found = Receive(0, Frame(0xFC, 1, 2, 3), Frame(0xF5), bad, Frame(0xF3));
            Assert.Equal(3, found.Count);
            // CMD_RxBuf starts at the sync bytes: offset 4 holds cmd, offsets 5 and 6 hold the
            // size low then high, and the payload starts at 7.
            Assert.Equal(new byte[] { 0xFC, 3, 0, 1, 2, 3 }, found[0].Skip(4).Take(6).ToArray());
            Assert.Equal(new byte[] { 0xF5, 0, 0 }, found[1].Skip(4).Take(3).ToArray());
            Assert.Equal(0xF3, found[2][4]);
        }

        [Fact]
        public void Parser_RecognisesAFrameAcrossTheEndOfTheRing()
        {
            byte[] payload = Enumerable.Range(1, 20).Select(i => (byte)i).ToArray();
            List<byte[]> found = Receive((UInt16)(cRS232.MaxBuffer - 10), Frame(0xF1, payload));
            Assert.Single(found);
            Assert.Equal(payload, found[0].Skip(7).Take(20).ToArray());
        }

        [Fact]
        public void Update_SendsTheImageToTheBoard()
        {
            BoardStandIn.WithBoard((frm, board) =>
            {
                string file = board.Link + ".image.bin";
                byte[] image = Enumerable.Range(0, 2500).Select(i => (byte)(i * 31 + 7)).ToArray();
                File.WriteAllBytes(file, image);
                cFile.FileOpen(file);
                File.Delete(file);
                Call(frm, "btnUpdate_Click", null, EventArgs.Empty);
                // The messages are read as soon as the click handler returns, so the download must
                // finish inside it. The board writes OutFile once it has received as many bytes as
                // the size announced with 0xF0.
                string[] messages = Field<ListBox>(frm, "listMessage").Items.Cast<string>().Select(s => s.Trim()).ToArray();
                Assert.Contains("4. FW Download Done.", messages);
                Assert.Contains("5. Application Run.", messages);
                Assert.Equal(image, File.ReadAllBytes(board.OutFile));
            });
        }

        [Fact]
        public void ManualCheck_BootReadyAndFindModeFollowTheBoard()
        {
            BoardStandIn.WithBoard((frm, board) =>
            {
                // The expected texts follow the Board program. It starts in its application,
                // answers 0xFC with 1 only while in its bootloader, and answers 0xF5 only there.
                Label labMode = Field<Label>(frm, "labMode");
                Call(frm, "findModeToolStripMenuItem_Click_1", null, EventArgs.Empty);
                Assert.Equal("MODE : BOOT  0", labMode.Text);
                Call(frm, "bootModeSetToolStripMenuItem_Click", null, EventArgs.Empty);
                Call(frm, "bootReadyQueryToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Boot Ready OK.", labMode.Text);
                Call(frm, "applicationRunToolStripMenuItem_Click", null, EventArgs.Empty);
                Call(frm, "bootReadyQueryToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Boot Ready error", labMode.Text);
            });
        }
    }
}
