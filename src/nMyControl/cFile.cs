using System.IO;

namespace nMyControl
{
    public static class cFile
    {
        /// <summary>
        /// Reads the whole image into cData.rData and sets cData.size to its length. Path and
        /// FileName are split from the full name with key 0 (folder) and key 1 (name).
        /// </summary>
        public static void FileOpen(string inFile)
        {
            byte[] buf = File.ReadAllBytes(inFile);
            buf.CopyTo(cData.rData, 0);
            cData.size = buf.Length;
            cData.Path = nUtil.cUtil.File_Seperate_From_FullName(0, inFile);
            cData.FileName = nUtil.cUtil.File_Seperate_From_FullName(1, inFile);
        }
    }
}
