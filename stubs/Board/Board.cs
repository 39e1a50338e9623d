// Stand-in for the board and its bootloader (a device, not rebuilt here).
//
// It opens a pseudo terminal, keeps its slave side open itself and links the slave from the path
// given as the first argument (default /dev/ttyUSB0), so the program can open, close and reopen
// that port. It serves the program's frame (64 90 68 196, cmd, size low, size high, payload,
// checksum = low byte of the sum of all bytes before it) and answers in the same format. A
// received image is written to the file named by the second argument (default received.bin).
// Run the program with LD_PRELOAD set to stubs/bin/libmodemlines.so so Mono can open the line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace nBoard
{
    static class Program
    {
        [DllImport("libc", SetLastError = true)]
        static extern int openpty(out int master, out int slave, byte[] name, IntPtr termp, IntPtr winp);
        [DllImport("libc", SetLastError = true)]
        static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc", SetLastError = true)]
        static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")]
        static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")]
        static extern int unlink(string path);
        [DllImport("libc", SetLastError = true)]
        static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr write(int fd, byte[] buf, IntPtr count);

        static readonly byte[] STX1 = new byte[] { 64, 90, 68, 196 };
        static readonly object WriteLock = new object();
        static int Master;
        static string OutFile;

        static bool InBoot = false;
        static byte LastMode = 0;
        static byte[] Image = new byte[0];
        static int ImageLoc = 0;

        static int Main(string[] args)
        {
            string link = args.Length > 0 ? args[0] : "/dev/ttyUSB0";
            OutFile = args.Length > 1 ? args[1] : "received.bin";

            int slave;
            byte[] name = new byte[256];
            if (openpty(out Master, out slave, name, IntPtr.Zero, IntPtr.Zero) != 0)
            {
                Console.WriteLine("openpty failed: " + Marshal.GetLastWin32Error());
                return 1;
            }
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            string slaveName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            unlink(link);
            if (symlink(slaveName, link) != 0)
            {
                Console.WriteLine("symlink failed: " + Marshal.GetLastWin32Error());
                return 1;
            }
            Console.WriteLine("board: " + link + " -> " + slaveName + ", in its application");

            List<byte> rx = new List<byte>();
            byte[] buf = new byte[4096];
            while (true)
            {
                int n = (int)read(Master, buf, (IntPtr)buf.Length);
                if (n <= 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                for (int i = 0; i < n; i++) rx.Add(buf[i]);
                Parse(rx);
            }
        }

        /// <summary>
        /// Takes every whole frame off the front of rx. Bytes before a sync sequence are dropped,
        /// and so is a frame whose checksum is wrong.
        /// </summary>
        static void Parse(List<byte> rx)
        {
            while (true)
            {
                int k = 0;
                while (k < rx.Count && k < 4 && rx[k] == STX1[k]) k++;
                if (k < 4 && k < rx.Count)
                {
                    rx.RemoveRange(0, Math.Max(k, 1));
                    continue;
                }
                if (rx.Count < 7) return;
                int size = rx[5] + rx[6] * 256;
                if (rx.Count < size + 8) return;
                int sum = 0;
                for (int i = 0; i < size + 7; i++) sum += rx[i];
                byte cmd = rx[4];
                byte[] payload = rx.GetRange(7, size).ToArray();
                bool good = (byte)sum == rx[size + 7];
                rx.RemoveRange(0, size + 8);
                Console.WriteLine(string.Format("board: cmd 0x{0:X2} size {1}{2}", cmd, size, good ? "" : " (bad checksum, dropped)"));
                if (good) Serve(cmd, payload);
            }
        }

        static void Serve(byte cmd, byte[] payload)
        {
            switch (cmd)
            {
                case 0xFB:
                    LastMode = payload.Length > 0 ? payload[0] : (byte)0;
                    Send(0xFB);
                    break;
                case 0xFD:
                    Send(0xFD);
                    InBoot = LastMode == 1;
                    Console.WriteLine("board: restart into its " + (InBoot ? "bootloader" : "application"));
                    if (InBoot)
                    {
                        new Thread(() => { Thread.Sleep(1000); if (InBoot) Send(0xF5); }) { IsBackground = true }.Start();
                    }
                    break;
                case 0xFC:
                    Send(0xFC, (byte)(InBoot ? 1 : 0));
                    break;
                case 0xF5:
                    if (InBoot) Send(0xF5);
                    break;
                case 0xF0:
                    if (!InBoot || payload.Length < 4) break;
                    Image = new byte[BitConverter.ToUInt32(payload, 0)];
                    ImageLoc = 0;
                    Send(0xF4);
                    break;
                case 0xF1:
                    if (!InBoot) break;
                    int count = Math.Min(payload.Length, Image.Length - ImageLoc);
                    Array.Copy(payload, 0, Image, ImageLoc, count);
                    ImageLoc += count;
                    Send(0xF3);
                    if (ImageLoc == Image.Length)
                    {
                        File.WriteAllBytes(OutFile, Image);
                        Console.WriteLine("board: wrote " + Image.Length + " bytes to " + OutFile);
                    }
                    break;
            }
        }

        /// <summary>
        /// Writes one answer frame in a single write.
        /// </summary>
        static void Send(byte cmd, params byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 8];
            STX1.CopyTo(frame, 0);
            frame[4] = cmd;
            frame[5] = (byte)(payload.Length % 256);
            frame[6] = (byte)(payload.Length / 256);
            payload.CopyTo(frame, 7);
            int sum = 0;
            for (int i = 0; i < frame.Length - 1; i++) sum += frame[i];
            frame[frame.Length - 1] = (byte)sum;
            lock (WriteLock)
            {
                write(Master, frame, (IntPtr)frame.Length);
            }
        }
    }
}
