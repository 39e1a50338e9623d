/*
 * Holds one shared serial port plus the framing code for it, all in static state used by both the
 * form's receive thread and its UI thread. A frame is four fixed sync bytes, a command, a
 * little-endian 16-bit length, the payload and a 1-byte sum of everything before it. RS232_SendCMD
 * builds and writes frames. CMD_MessageFromDevice parses one received byte per call from the ring
 * buffer BUF, which the caller fills through Head, and reports when a whole frame has arrived.
 */
using System;
using System.Windows.Forms;

namespace nRS232
{
    public class cRS232
    {

         /// <전역 선언 >
        public static UInt16 Head;
        /// <summary>
        /// Read index into BUF, advanced only by CMD_MessageFromDevice.
        /// </summary>
        public static UInt16 Tail;
        /// <summary>
        /// Parser state; from 4 on it is also the index where the next byte goes in CMD_RxBuf.
        /// </summary>
        public static UInt16 CMD_RX_STATE;
        /// <summary>
        /// Payload length taken from the frame header.
        /// </summary>
        public static UInt16 DATA_CNT;
        /// <summary>
        /// Running sum of the frame's bytes, truncated to a byte as it is added.
        /// </summary>
        public static UInt16 CMD_BCC;
        public static byte cmd = 0;
        public static UInt16 size = 0;
        public static Boolean RecFlag;
        public static Boolean Wait_Flag;
        public static UInt16 RecCNT = 0;
        public static Boolean BootMode;

        /// <summary>
        /// Ring size used for wrapping Head and Tail; it matches the 4096-byte BUF.
        /// </summary>
        public static UInt16 MaxBuffer = 4096;  //!< 통신 버퍼 사이즈
        public static byte[] Tx_Buf = new byte[4096];
        public static byte[] CMD_TxBuf = new byte[4096];
        public static byte[] CMD_RxBuf = new byte[4096];
        public static byte[] STX1 = new byte[] { 64, 90, 68, 196 };
        public static byte[] BUF = new byte[4096];
        /// <summary>
        /// Payload copy handed to the UI thread, capped at 1024 bytes.
        /// </summary>
        public static byte[] data = new byte[1024];

        public static byte READ_CSR(byte num) { return 0; }
        public static byte READ_DR(byte num) { return 0; }
        public static void WRITE_DR(byte num, byte data) { }
        public static void WRITE_CSR(byte num, byte data) { } 
	
	    public static System.IO.Ports.SerialPort msc = new System.IO.Ports.SerialPort();

        /// <summary>
        /// a is the high byte: MAKE16(2, 16) = 528.
        /// </summary>
        public static UInt16 MAKE16(int a, int b) { return (UInt16)((Int32)a * 256U + (Int32)b); }
        /// <summary>
        /// Moves one step back with wrap, so 0 becomes 4095 when MAX is 4096.
        /// </summary>
        public static void DELETE_CHAR(UInt16 MAX, ref UInt16 loc) { loc = (UInt16)((loc + MAX - 1) % MAX); }
        /// <summary>
        /// Moves one step forward with wrap, so 4095 becomes 0 when MAX is 4096.
        /// </summary>
        public static void INSERT_CHAR(UInt16 MAX, ref UInt16 loc) { loc = (UInt16)((loc + 1) % MAX); }
        /// <summary>
        /// Sum of the first size bytes modulo 256: 0xF0 + 0x20 = 0x110 gives 0x10.
        /// </summary>
        public static UInt16 Bcc_Check(int size, byte[] buf)
        {
            UInt16 Bcc = 0;
            int i;
            for (i = 0; i < size; i++)
            {
                Bcc = (UInt16)((Bcc + buf[i]) & 0xff);        // 1 byte check sum
            }
            return Bcc;
        } 

        public static void RS232_TX_END() 
        {

        }

        /// <summary>
        /// Closes first so that the same port object can be reopened with new settings. Any open
        /// error gives false instead of an exception.
        /// </summary>
        public static Boolean msc_comopen(String port)
        {
            //초기화.
            msc.Close();
            //포트번호, 보레이트, 패리티, 데이터비트, 스탑비트
            msc.PortName = port;
            msc.BaudRate = 57600;
            msc.Parity = System.IO.Ports.Parity.None;
            msc.DataBits = 8;
            msc.StopBits = System.IO.Ports.StopBits.One;
            //Writing Timeout 지연시간.
            msc.WriteTimeout = 1000;

            try
            {
                //커넥션.
                msc.Open();
                if (msc.IsOpen)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Builds the frame in CMD_TxBuf: sync bytes, command, length low byte then high byte (size
        /// 4 gives 04 00), payload, checksum. It writes size + 8 bytes in total, one at a time.
        /// </summary>
        public static void RS232_SendCMD(byte cmd, int size, byte[] inBuf)
        {
	        byte Bcc;
	        int cnt;
	        int iLoc;
	        CMD_TxBuf[0] = STX1[0];
	        CMD_TxBuf[1] = STX1[1];
	        CMD_TxBuf[2] = STX1[2];
	        CMD_TxBuf[3] = STX1[3];
	        CMD_TxBuf[4] = cmd;
	        CMD_TxBuf[5] = (byte)(size % 256);
	        CMD_TxBuf[6] = (byte)(size / 256);
            iLoc = 7;
            for (cnt = 0; cnt < size; cnt++, iLoc++) CMD_TxBuf[iLoc] = inBuf[cnt];	
	        // The checksum covers all 7 header bytes as well as the payload.
	        Bcc = (byte) Bcc_Check(size+7, CMD_TxBuf);
	        CMD_TxBuf[iLoc] = Bcc;
            iLoc++;
	        for(cnt=0;cnt<iLoc;cnt++)  msc.Write(CMD_TxBuf, cnt, 1);
        }

        public static void RS232_SIO_init()
        {
        }

        /// <summary>
        /// Drops any partial frame; DATA_CNT and CMD_BCC are set afresh when the next first sync
        /// byte is seen.
        /// </summary>
        public static void RS232_INIT()
        {
	        CMD_RX_STATE = 0;
        }


        //
        //  Protocol
        // 00 ~ 03 : STX1
        // 04 : Command
        // 05 ~ 06 : size
        // 07 ~ size + 06
        // size + 07 :: bcc
        //
        public static Boolean CMD_MessageFromDevice()
        {
            Boolean retFlag = false;
            byte temp;

            // The caller must check Head != Tail first, or a stale byte is parsed.
            temp = BUF[Tail];
            switch (CMD_RX_STATE)
            {
                case 0:
                    // In state 0, bytes are skipped until the first sync byte arrives.
                    if (temp == STX1[0])
                    {
                        CMD_RxBuf[CMD_RX_STATE] = temp;
                        CMD_RX_STATE = 1;
                        CMD_BCC = temp;
                    }
                    break;
                case 1:
                    if (temp == STX1[1])
                    {
                        CMD_RxBuf[CMD_RX_STATE] = temp;
                        CMD_RX_STATE = 2;
                        CMD_BCC = (byte)(CMD_BCC + temp);
                    }
                    else
                    {
                        // A wrong second, third or fourth sync byte restarts at state 0; that byte
                        // is not checked again as a new first sync byte.
                        RS232_INIT();
                    }
                    break;
                case 2:
                    if (temp == STX1[2])
                    {
                        CMD_RxBuf[CMD_RX_STATE] = temp;
                        CMD_RX_STATE = 3;
                        CMD_BCC = (byte)(CMD_BCC + temp);
                    }
                    else
                    {
                        RS232_INIT();
                    }
                    break;
	            case 3:
		            if( temp == STX1[3] ) { 
			            CMD_RxBuf[CMD_RX_STATE] = temp; 
			            CMD_RX_STATE = 4; 
			            CMD_BCC  = (byte) (CMD_BCC + temp);
                    }
		            else RS232_INIT();
		            break;
	            case 4:
                    CMD_RxBuf[CMD_RX_STATE] = temp; 
		            CMD_RX_STATE = 5;			
		            CMD_BCC  = (byte) (CMD_BCC + temp);
		            break;
                    case 5:
		            CMD_RxBuf[CMD_RX_STATE] = temp; 
		            CMD_RX_STATE = 6; 
		            DATA_CNT  = temp;
		            CMD_BCC  = (byte) (CMD_BCC + temp);
		            break;
                    case 6:
		            CMD_RxBuf[CMD_RX_STATE] = temp; 
		            CMD_RX_STATE = 7; 
		            DATA_CNT  =(UInt16) (DATA_CNT + temp * 256);
		            CMD_BCC  = (byte) (CMD_BCC + temp);
		            // DATA_CNT + 7 is where the checksum will be stored, so lengths of 4089 and up
		            // cannot fit in 4096 bytes and the frame is dropped.
		            if (DATA_CNT + 7 >= CMD_RxBuf.Length) RS232_INIT();
		            break;
                default:
                    // While the state is below DATA_CNT + 7, each byte is payload. The byte
                    // arriving at exactly that state is the checksum.
                    if (CMD_RX_STATE < (UInt16)(DATA_CNT + 7))
                    {
                        CMD_BCC = (byte)(CMD_BCC + temp);
                        CMD_RxBuf[CMD_RX_STATE] = temp;
                        CMD_RX_STATE++;
                    }
                    else if (CMD_RX_STATE == (UInt16)(DATA_CNT + 7))
                    {
                        // For a 0xF5 frame with length 0, DATA_CNT is 0, so the byte after the
                        // header, at state 7, is the checksum.
                        if (temp == CMD_BCC)
                        {
                            CMD_RxBuf[CMD_RX_STATE] = temp;
                            retFlag = true;
                        }
                        // The parser resets after the checksum byte whether or not it matched; a
                        // mismatch only drops the frame.
                        RS232_INIT();
                    }
                    else
                    {
                        RS232_INIT();
                    }
                    break;
            }
            // Tail advances on every call, so each byte is consumed exactly once.
            INSERT_CHAR(MaxBuffer, ref Tail);
	        return retFlag;
        }

        public static void RS232Command(Byte cmd, int size, Byte[] buf)
        {

            RS232_SendCMD(cmd, size, buf);
        }

        public static void RS232Command(Byte cmd)
        {
            // With size 0, nothing from Tx_Buf is copied, and the frame is 8 bytes.
            RS232_SendCMD(cmd, 0, Tx_Buf);
        }

        public static void Set_RS232(Boolean OnOff, String port)
        {
            // The open result is not returned; callers check msc.IsOpen instead.
            if (OnOff)
            { msc_comopen(port); }
            else
            { msc.Close(); }
        }

    }
}
