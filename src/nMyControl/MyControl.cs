/*
 * Holds only global mutable state with no behavior: a counter in cTim; in cCOM, a serial port
 * created when the class initializes, plus a 1024-byte receive buffer with its size, flag, status
 * and text; in cData, a 1,000,000-byte buffer with path, file, port and readiness fields.
 */
using System.Windows.Forms;

namespace nMyControl
{ 
    public static class cTim
    {
        public static int RS232     = 0;        
    }

    public static class cCOM
    {
        public static System.IO.Ports.SerialPort Port = new System.IO.Ports.SerialPort();
        public static bool RecFlag = false;
        public static int STATUS = 0;
        public static byte[] rData = new byte[1024];
        public static int rSize = 0;
        public static string rStr = "";        
    }

    public static class cData
    {
        public static int size;
        public static string FullName = "";
        public static string Path = "";
        public static string FileName = "";        
        public static byte[] rData=new byte[1000000];
        public static string PortName = "";
        public static bool IsDeviceReady = false;          
    }
}
