/*
 * Static helpers that format DateTime values into several fixed text layouts, parse
 * delimiter-separated text into numbers and dates, turn hex digit text into integers, and render
 * bits of bytes and 64-bit masks as text. Most parsers share one path: char_split breaks the input
 * on one delimiter, the caller indexes one field, and a Convert call parses it. So a missing field
 * throws IndexOutOfRangeException, and malformed text throws FormatException or OverflowException.
 * Hex text goes through Char2Byte, which maps each digit to 0..15. The class has no fields, so
 * calls share no state, and the Now methods read the clock on each call.
 */
namespace nUtil {
    using System;
    using System.Windows.Forms;
    
    /// <summary>
    /// Every member is static and the class has no fields, so nothing here needs an instance.
    /// </summary>
    class cUtil {
        /// <summary>
        /// Reads tab-separated fields 1 to 6 as year, month, day, hour, minute and second. Field 0
        /// is ignored, so the year must be the second field. Out-of-range parts make the DateTime
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public static DateTime DateTime_Convert_from_IntegerString(string inStr)
        {
            int iYear = String_Convert_to_mInteger(1, '\t', inStr);
            int iMon = String_Convert_to_mInteger(2, '\t', inStr);
            int iDay = String_Convert_to_mInteger(3, '\t', inStr);
            int iHour = String_Convert_to_mInteger(4, '\t', inStr);
            int iMin = String_Convert_to_mInteger(5, '\t', inStr);
            int iSec = String_Convert_to_mInteger(6, '\t', inStr);
            DateTime dt = new DateTime(iYear, iMon, iDay, iHour, iMin, iSec);

            return dt;
        }

        public static string DateTime_String_Convert_Type_A(DateTime inDT)
        {
            string outStr = "";

            // Six tab-separated fields with a four-digit year and two-digit month, day, hour,
            // minute and second, so month 3 prints as 03.
            outStr = string.Format("{0:D4}\t{1:D2}\t{2:D2}\t{3:D2}\t{4:D2}\t{5:D2}", inDT.Year, inDT.Month, inDT.Day, inDT.Hour, inDT.Minute, inDT.Second);

            return outStr;
        }

        /// <summary>
        /// Formats a reading with a unit. Type 0 is voltage, with 3, 2 or 1 decimals for OpGain 0,
        /// 1 or 2; type 1 uses mA with 1 decimal; type 2 uses A with 2 decimals. ACDC 0 picks the
        /// DC unit and any other value picks AC. For example, type 1, ACDC 1 and 12.34 give "12.3
        /// mA(AC)". An unlisted OpGain or DeviceType leaves the number or unit empty, but the
        /// joining space is still added. The decimal separator follows the current culture.
        /// </summary>
        public static string BLE_Display_Data_Result(int DeviceType, int ACDC, int OpGain, float inVal)
        {
            string rtnVal = "";
            string Unit = "";
            switch (DeviceType)
            {
                case 0: // Voltage Type
                    switch (OpGain) // 소수점 처리
                    {
                        case 0:
                            rtnVal = string.Format("{0:0.000}", inVal);
                            break;
                        case 1:
                            rtnVal = string.Format("{0:0.00}", inVal);
                            break;
                        case 2:
                            rtnVal = string.Format("{0:0.0}", inVal);
                            break;
                    }
                    if (ACDC == 0) Unit = "DCV";
                    else Unit = "ACV";
                    break;
                case 1: // Current type
                    rtnVal = string.Format("{0:0.0}", inVal);
                    if (ACDC == 0) Unit = "mA(DC)";
                    else Unit = "mA(AC)";
                    break;
                case 2: // Current type2
                    rtnVal = string.Format("{0:0.00}", inVal);
                    if (ACDC == 0) Unit = "A(DC)";
                    else Unit = "A(AC)";
                    break;
            }
            
            rtnVal = rtnVal + " " + Unit;
            return rtnVal;
        }

        public static string DateTime_to_FileName_temp(DateTime dt)
        {
            string rStr;
            // Has minute resolution, so two calls in the same minute give the same name.
            // DateTime_to_FileName_Final builds the same text with a .dat extension.
            rStr = string.Format("FRD1600_{0:D4}{1:D2}{2:D2}_{3:D2}{4:D2}.tmp", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute);
            return rStr;
        }

        public static string DateTime_to_FileName_Type_C(DateTime dt)
        {
            string rStr;
            // yyyyMMdd_HHmmss with no prefix or extension, so names differ per second.
            rStr = string.Format("{0:D4}{1:D2}{2:D2}_{3:D2}{4:D2}{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            return rStr;
        }

        public static string DateTime_to_FileName_Type_D(DateTime dt)
        {
            string rStr;
            // Produces the same text as DateTime_to_String_for_FileNameLabel.
            rStr = string.Format("{0:D4}.{1:D2}.{2:D2} {3:D2}:{4:D2}:{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            return rStr;
        }

        public static string DateTime_to_FileName_Final(DateTime dt)
        {
            string rStr;
            rStr = string.Format("FRD1600_{0:D4}{1:D2}{2:D2}_{3:D2}{4:D2}.dat", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute);
            return rStr;
        }

        public static string DateTime_to_String()
        {
            // Uses the local clock at call time; the result is yyyyMMdd_HHmm with no prefix.
            DateTime dt = DateTime.Now;
            string rStr;
            rStr = string.Format("{0:D4}{1:D2}{2:D2}_{3:D2}{4:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute);
            return rStr;
        }

        public static string DateTime_to_String_for_FileList(DateTime dt)
        {
            string rStr;
            // Four spaces separate date and time, unlike the single space in the label format, so
            // String_Convert_to_mDateTime cannot parse this output.
            rStr = string.Format("{0:D4}.{1:D2}.{2:D2}    {3:D2}:{4:D2}:{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            return rStr;
        }

        public static string DateTime_to_String_for_FileNameLabel(DateTime dt)
        {
            string rStr;
            rStr = string.Format("{0:D4}.{1:D2}.{2:D2} {3:D2}:{4:D2}:{5:D2}", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
            return rStr;
        }

        /// <summary>
        /// Returns the signed elapsed seconds from sDateTime to nDateTime, negative when nDateTime
        /// is earlier. For example, 90.5 s apart gives 90.5, rounded to float precision.
        /// </summary>
        public static float Time_Convert_to_Float(DateTime sDateTime, DateTime nDateTime)
        {
            TimeSpan ts = nDateTime - sDateTime;

            float outVal = Convert.ToSingle(ts.TotalSeconds);
            return outVal;
        }
       
        public static string Result_Valut_to_String(int inVal)
        {
            string outStr = "";
            // 0, 1 and 2 map to the three status words; any other value returns an empty string.
            switch (inVal)
            {
                case 0:
                    outStr = "STOP";
                    break;
                case 1:
                    outStr = "O.K";
                    break;
                case 2:
                    outStr = "N.G";
                    break;
            }

            return outStr;
        }

        /// <summary>
        /// Linear map y = 0.9591x + 21.556. For example, 100 gives 117.466.
        /// </summary>
        public static float Calc_Current_Fitting(float inVal)
        {
            float rtnVal;
            float p1 = 0.9591f;
            float p2 = 21.556f;

            rtnVal = p1 * inVal + p2;

            // Any result at or below the offset, which means any input at or below 0, is forced to
            // 0. Input 0 gives 0, not 21.556.
            if (rtnVal <= p2) rtnVal = 0;

            return rtnVal;

        }

        /// <summary>
        /// Linear map y = 1.00181x + 0.33753, clamped to 0 for inputs at or below 0. For example,
        /// 10 gives about 10.3556.
        /// </summary>
        public static float Calc_Current_Limit_Fitting(float inVal)
        {
            float rtnVal;
            float p1 = 1.00181f;
            float p2 = 0.33753f;

            rtnVal = p1 * inVal + p2;

            if (rtnVal <= p2) rtnVal = 0;

            return rtnVal;

        }
     
        /// <summary>
        /// Splits on backslashes. Key 0 returns every segment but the last, each with a trailing
        /// backslash; any other key returns the last segment. For example, "C:\a\b.txt" gives
        /// "C:\a\" or "b.txt". Input without a backslash gives "" for key 0 and the whole string
        /// otherwise.
        /// </summary>
        public static string File_Seperate_From_FullName(int key, string inStr)
        {
            string outPath = "";
            string outStr = "";

            string[] mStr = mSplit_Directory(inStr);

            if (mStr.Length > 0)
            {
                outStr = mStr[mStr.Length - 1];

                for (int i = 0; i < mStr.Length - 1; i++)
                    outPath = outPath + mStr[i] + "\\";

                if (key == 0) return outPath;
                else return outStr;
            }
            else
                return "";
        }

        /// <summary>
        /// Concatenates the first size chars. A size larger than the array throws
        /// IndexOutOfRangeException, and 0 gives "".
        /// </summary>
        public static string CharArray_to_String(int size, char[] inChar)
        {
            string outstr = "";
            for (int i = 0; i < size; i++)
                outstr = outstr + inChar[i].ToString();

            return outstr;
        }

        /// <summary>
        /// Takes "year.month.day" text and returns three bytes. Only the last two decimal digits of
        /// the year are kept, split into nibbles across the first two bytes, and the day goes whole
        /// into the third byte. Month and day must parse as 0..255, or Convert.ToByte throws.
        /// </summary>
        public static byte[] ROM_SAVE_Date_Convert_to_Byte_Array(string inDate)
        {
            byte[] outByte = new byte[3];
            string[] wordArr = char_split('.', inDate);
            string tmp=""; 
            int inDateValue = Convert.ToInt32(wordArr[0]);
            tmp = Convert.ToString(inDateValue % 100);          
            outByte[0] = Convert.ToByte(tmp);

            outByte[1] = Convert.ToByte(wordArr[1]);
            outByte[2] = Convert.ToByte(wordArr[2]);

            // Packing step: the year's low nibble moves into the high nibble of byte 1, next to
            // the month's low nibble, and byte 0 keeps the year's high nibble. For example, year
            // digits 23 (0x17) with month 5 give byte 0 = 0x01 and byte 1 = 0x75.
            byte hByte = Convert.ToByte(outByte[0]&0xf);
            byte mByte = Convert.ToByte(hByte << 4);
            byte lByte = Convert.ToByte(outByte[1] & 0xf);

            outByte[1] = Convert.ToByte(mByte+lByte);
            outByte[0] = Convert.ToByte(outByte[0] >> 4);

            return outByte;
            
        }

        /// <summary>
        /// Converts seconds into HH:mm:ss.ff. Hours wrap at 24, and the fraction is cut, not
        /// rounded, to hundredths. For example, 3725.5 gives "01:02:05.50".
        /// </summary>
        public static string ProcessTime_Convert_to_String(float inVal)
        {
            string outStr = "";
            int Sec = 0, Min = 0, Hour = 0;
            float mSec = 0;

            // Floor, not a cast, takes the whole seconds, so the fraction mSec is always in [0, 1)
            // for the split below.
            int tmp = (int)Math.Floor(inVal);
            mSec = inVal - (float)tmp;

            Sec = tmp % 60;
            Min = (tmp / 60) % 60;
            Hour = (tmp / 60 / 60) % 24;
            int msVal = (int)(mSec * 100);
            
            outStr = string.Format("{0:D2}:{1:D2}:{2:D2}.{3:D2}", Hour, Min, Sec, msVal);
            
            return outStr;
        }

        /// <summary>
        /// Converts seconds into HH:mm:ss with the fraction dropped and hours wrapped at 24. For
        /// example, 90061 gives 25 h, 1 min, 1 s and prints "01:01:01".
        /// </summary>
        public static string ProcessTime_Convert_to_String2(float inVal)
        {
            string outStr = "";
            int Sec = 0, Min = 0, Hour = 0;
            float mSec = 0;

            int tmp = (int)Math.Floor(inVal);
            mSec = inVal - (float)tmp;

            Sec = tmp % 60;
            Min = (tmp / 60) % 60;
            Hour = (tmp / 60 / 60) % 24;

            outStr = string.Format("{0:D2}:{1:D2}:{2:D2}", Hour, Min, Sec);

            return outStr;
        }

        /// <summary>
        /// Returns everything before the last backslash, with a trailing backslash, as
        /// File_Seperate_From_FullName does with key 0. A name without a backslash gives "".
        /// </summary>
        public static string Find_Directory_from_FileName(string infile)
        {
            string outDir = "";
            string[] wordArr = char_split('\\', infile);
            if (wordArr.Length > 0)
            {
                outDir = "";
                for (int i = 0; i < wordArr.Length; i++)
                {
                    if (i != wordArr.Length - 1)
                        outDir = outDir + wordArr[i] + "\\";
                }
            }

            return outDir;
        }

        /// <summary>
        /// Builds seconds from only the day of month, hour, minute, second and millisecond of each
        /// value, then subtracts. Month and year are not part of the sum.
        /// </summary>
        public static float PastTime_Convert_to_Float(DateTime STime, DateTime NTime)
        {
            float rOut;
            float sTime = STime.Day * 24 * 60 * 60 + STime.Hour * 60 * 60 + STime.Minute * 60 + STime.Second + STime.Millisecond / 1000.0f;
            float nTime = NTime.Day * 24 * 60 * 60 + NTime.Hour * 60 * 60 + NTime.Minute * 60 + NTime.Second + NTime.Millisecond / 1000.0f;

            rOut = nTime - sTime;
            return rOut;
        }

        /// <summary>
        /// Sums a seconds-like number that counts every month as 30 days and every year as 12 such
        /// months, accumulated in float.
        /// </summary>
        public static float DateTime_Convert_to_Float(DateTime inDT)
        {
            float outVal;
            float outMonVal, outDayVal, outHourVal, outMinVal, outSecVal;
            outVal = 0;
            // The f suffix makes this product float; with int math, year times 31,104,000 would
            // overflow.
            outMonVal = inDT.Year * (12 * 30 * 24 * 60 * 60f);
            outVal = outVal + outMonVal;
            outMonVal = inDT.Month * 30 * 24 * 60 * 60;
            outVal = outVal + outMonVal;
            outDayVal = inDT.Day * 24 * 60 * 60;
            outVal = outVal + outDayVal;
            outHourVal = inDT.Hour * 60 * 60;
            outVal = outVal + outHourVal;
            outMinVal = inDT.Minute * 60;
            outVal = outVal + outMinVal;
            outSecVal = inDT.Second;
            outVal = outVal + outSecVal;
            return outVal;
        }

        /// <summary>
        /// Parses "h:m:s" into total seconds. For example, "01:02:03.5" gives 3723.5. Fewer than
        /// three fields throws IndexOutOfRangeException, and parsing follows the current culture's
        /// decimal separator.
        /// </summary>
        public static float Time_Convert_String_to_Float(string inStr)
        {
            string[] wordArr=char_split(':',inStr);
            float outVal;
            float hour, min, sec;

            hour = (float)Convert.ToSingle(wordArr[0]);
            min = (float)Convert.ToSingle(wordArr[1]);
            sec = (float)Convert.ToSingle(wordArr[2]);

            outVal = hour * 60 * 60 + min * 60 + sec;

            return outVal;

        }

        /// <summary>
        /// Uses the same parse as the float version. The sum is done in float and widened on
        /// return, so the double holds only float precision.
        /// </summary>
        public static double Time_Convert_String_to_Double(string inStr)
        {
            string[] wordArr = char_split(':', inStr);
            float outVal;
            float hour, min, sec;

            hour   = Convert.ToSingle(wordArr[0]);
            min    = Convert.ToSingle(wordArr[1]);
            sec    = Convert.ToSingle(wordArr[2]);

            outVal = hour * 60 * 60 + min * 60 + sec;

            return outVal;

        }

        /// <summary>
        /// Field count equals the number of delimiters plus one, because empty fields are kept. For
        /// example, "a,,b" gives 3 and "" gives 1.
        /// </summary>
        public static int String_Convert_to_ElementNo(char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return wordArr.Length;
        }

        /// <summary>
        /// Parses the field as decimal 0..255, exactly like String_Convert_to_mByte. Hex field text
        /// goes through String_Hex_Convert_to_mByte instead.
        /// </summary>
        public static byte String_Convert_to_mHex(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return Convert.ToByte(wordArr[index]);
        }        

        public static byte String_Convert_to_mByte(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return Convert.ToByte(wordArr[index]);
        }   
     
        /// <summary>
        /// A field that parses to 0 is false, and any other byte value is true. Text outside 0..255
        /// throws OverflowException.
        /// </summary>
        public static bool String_Convert_to_mBool(int index, char c, string inStr)
        {
            bool outVal;
            string[] wordArr = char_split(c, inStr);
            if (Convert.ToByte(wordArr[index]) == 0)
                outVal = false;
            else
                outVal = true;

            return outVal;
        }

        /// <summary>
        /// Returns 0, 1, 2 or 3 as parsed, and maps any other value from 4 to 255 to 0. Each branch
        /// parses the field again.
        /// </summary>
        public static int String_Convert_to_mIntegerSelect(int index, char c, string inStr)
        {
            int outVal;
            string[] wordArr = char_split(c, inStr);

            if (Convert.ToByte(wordArr[index]) == 0)
                outVal = 0;
            else if (Convert.ToByte(wordArr[index]) == 1)
                outVal = 1;
            else if (Convert.ToByte(wordArr[index]) == 2)
                outVal = 2;
            else if (Convert.ToByte(wordArr[index]) == 3)
                outVal = 3;
            else
                outVal = 0;                                  

            return outVal;
        }  

        /// <summary>
        /// Reads the field as hex through MyHex2Byte. A single digit counts as the high nibble
        /// there, so "A" gives 160.
        /// </summary>
        public static byte String_Hex_Convert_to_mByte(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return MyHex2Byte(wordArr[index]);
        }   

        public static int String_Convert_to_mInteger(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return Convert.ToInt32(wordArr[index]);
        }

        public static UInt16 String_Convert_to_mUInt16(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return Convert.ToUInt16(wordArr[index]);
        }

        public static UInt32 String_Convert_to_mUInt32(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return Convert.ToUInt32(wordArr[index]);
        }

        public static float String_Convert_to_mFloat(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return Convert.ToSingle(wordArr[index]);
        }

        /// <summary>
        /// Returns the field text exactly as split, without trimming.
        /// </summary>
        public static string String_Convert_to_mString(int index, char c, string inStr)
        {
            string[] wordArr = char_split(c, inStr);
            return wordArr[index];
        }

        /// <summary>
        /// Expects "yyyy.MM.dd HH:mm:ss" with exactly one space, as made by
        /// DateTime_to_String_for_FileNameLabel. Extra spaces leave word_1[1] empty, and the hour
        /// then fails to parse.
        /// </summary>
        public static DateTime String_Convert_to_mDateTime(string inStr)
        {
            string[] word_1 = char_split(' ', inStr);
            string[] word_2 = char_split('.', word_1[0]);
            string[] word_3 = char_split(':', word_1[1]);

            DateTime outVal = new DateTime(Convert.ToInt32(word_2[0]), Convert.ToInt32(word_2[1]), Convert.ToInt32(word_2[2]), Convert.ToInt32(word_3[0]), Convert.ToInt32(word_3[1]), Convert.ToInt32(word_3[2]));

            return outVal;
        }

        /// <summary>
        /// Prints the first Bit array entries in decimal, one after another. Dir 0 goes from index
        /// Bit-1 down to 0, and any other Dir goes upward. With Dual_Byte_To_Binary output, where
        /// the LSB is at index 0, Dir 0 prints the most significant bit first.
        /// </summary>
        public static string Binary_To_String(int Dir, int Bit, byte[] inByte)
        {
            string outStr = "";

            if (Dir == 0)
            {
                for (int i = 0; i < Bit; i++)
                {
                    outStr = outStr + inByte[Bit - 1 - i].ToString();
                }
            }
            else
            {
                for (int i = 0; i < Bit; i++)
                {
                    outStr = outStr + inByte[i].ToString();
                }
            }
            return outStr;
        }
                       
        /// <summary>
        /// Prints the lowest Bit bits of the byte. Dir 0 puts the MSB first and any other Dir puts
        /// the LSB first. For example, 0x05 with Bit 4 gives "0101" or "1010".
        /// </summary>
        public static string Binary_To_String(int Dir, int Bit, byte inByte)
        {
            string outStr = "";
            int bit;

            if (Dir == 0)
            {
                for (int i = 0; i < Bit; i++)
                {
                    bit = (inByte >> (Bit - 1 - i)) & 1;
                    outStr = outStr + bit.ToString();
                }
            }
            else
            {
                for (int i = 0; i < Bit; i++)
                {
                    bit = (inByte >> (i)) & 1;
                    outStr = outStr + bit.ToString();
                }
            }
            return outStr;
        }

        /// <summary>
        /// Dir 0 matches the two-argument overload. Otherwise it prints bits 0 to Bit-inkey-1, then
        /// "_", then bits inkey to Bit-1, each LSB first. With Bit 8 and inkey 4, 0x21 gives
        /// "1000_0100".
        /// </summary>
        public static string Binary_To_String(int Dir, int Bit,int inkey, byte inByte)
        {
            string outStr = "";
            int bit;

            if (Dir == 0)
            {
                for (int i = 0; i < Bit; i++)
                {
                    bit = (inByte >> (Bit - 1 - i)) & 1;
                    outStr = outStr + bit.ToString();
                }
            }
            else
            {                
                for (int i = 0; i < Bit - inkey; i++)
                {
                    bit = (inByte >> (i))  & 1;
                    outStr = outStr + bit.ToString();
                }
                outStr = outStr + "_";
                for (int i = inkey; i < Bit; i++)
                {
                    bit = (inByte >> (i)) & 1;
                    outStr = outStr + bit.ToString();
                }
            }
            return outStr;
        }

        /// <summary>
        /// Returns 16 entries of 0 or 1, where index 0 is bit 0 of the low byte and index 15 is bit
        /// 7 of the high byte. For example, 0x01 and 0x02 make 0x0102, which sets indices 1 and 8.
        /// </summary>
        public static byte[] Dual_Byte_To_Binary(byte inH_byte, byte inL_byte)
        {
            UInt16 tmp = (UInt16)((inH_byte << 8) + inL_byte);

            byte[] outByte = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                outByte[i] = (byte)((tmp >> i) & 0x0001);
            }
            return outByte;
        }

        public static UInt16 Dual_Byte_To_UInt16(byte inH_byte, byte inL_byte)
        {
            UInt16 outVal = 0;

            // The high byte is weighted by 256. The maximum, 255*256+255 = 65535, still fits
            // UInt16.
            outVal = (UInt16)(inH_byte * 256 + inL_byte);

            return outVal;

        }

        public static int Dual_Byte_To_Int(byte inH_byte, byte inL_byte)
        {
            int outVal = 0;

            outVal = inH_byte * 256 + inL_byte;

            return outVal;

        }     

        /// <summary>
        /// The same high*256+low value as Dual_Byte_To_Int. Every result up to 65535 is exact in
        /// float.
        /// </summary>
        public static float Dual_Byte_To_float(byte inH_byte, byte inL_byte)
        {
            float outVal = 0;

            outVal = inH_byte * 256 + inL_byte;

            return outVal;

        }

        /// <summary>
        /// Returns the decimal text of high*256+low. For example, 0x01 and 0x02 give "258".
        /// </summary>
        public static string Dual_Byte_To_string(byte inH_byte, byte inL_byte)
        {
            float tmpVal = 0;
            string outStr;
            
            tmpVal = inH_byte * 256 + inL_byte;

            outStr = Convert.ToString(tmpVal);

            return outStr;

        }

        /// <summary>
        /// inKey picks 0 to 7 decimal places, and any other key, including a negative one, uses 7.
        /// The value is rounded, so key 2 turns 3.14159 into "3.14".
        /// </summary>
        public static string Float_To_String(int inKey, float inVal)
        {
            string outStr = "";

            switch (inKey)
            {
                case 0:
                    outStr = string.Format("{0:0}", inVal);
                    break;
                case 1:
                    outStr = string.Format("{0:0.0}", inVal);
                    break;
                case 2:
                    outStr = string.Format("{0:0.00}", inVal);
                    break;
                case 3:
                    outStr = string.Format("{0:0.000}", inVal);
                    break;
                case 4:
                    outStr = string.Format("{0:0.0000}", inVal);
                    break;
                case 5:
                    outStr = string.Format("{0:0.00000}", inVal);
                    break;
                case 6:
                    outStr = string.Format("{0:0.000000}", inVal);
                    break;
                case 7:
                    outStr = string.Format("{0:0.0000000}", inVal);
                    break;
                default:
                    outStr = string.Format("{0:0.0000000}", inVal);
                    break;
            }

            return outStr;
        }

        /// <summary>
        /// Rounds by formatting to inKey decimals and parsing the text back. Both steps use the
        /// current culture, so they agree on the separator. For example, key 1 turns 2.46 into
        /// about 2.5.
        /// </summary>
        public static float Float_To_Float(int inKey, float inVal)
        {
            float outVal=0;

            switch (inKey)
            {
                case 0:
                    outVal = Convert.ToSingle(string.Format("{0:0}", inVal));
                    break;
                case 1:
                    outVal = Convert.ToSingle(string.Format("{0:0.0}", inVal));
                    break;
                case 2:
                    outVal = Convert.ToSingle(string.Format("{0:0.00}", inVal));
                    break;
                case 3:
                    outVal = Convert.ToSingle(string.Format("{0:0.000}", inVal));
                    break;
                case 4:
                    outVal = Convert.ToSingle(string.Format("{0:0.0000}", inVal));
                    break;
                case 5:
                    outVal = Convert.ToSingle(string.Format("{0:0.00000}", inVal));
                    break;
                case 6:
                    outVal = Convert.ToSingle(string.Format("{0:0.000000}", inVal));
                    break;
                case 7:
                    outVal = Convert.ToSingle(string.Format("{0:0.0000000}", inVal));
                    break;
                default:
                    outVal = Convert.ToSingle(string.Format("{0:0.0000000}", inVal));
                    break;
            }
            return outVal;
        }

        /// <summary>
        /// Takes the last backslash segment and returns the text before its first dot. For example,
        /// "C:\d\a.b.txt" gives "a". A name without a dot comes back whole, and a leading dot gives
        /// "".
        /// </summary>
        public static string mSplit_FileNameOnly(string s)
        {
            string[] wordArr = mSplit_Directory(s);
            string tmpStr = wordArr[wordArr.Length - 1];

            wordArr = get_vals_DOT(tmpStr);

            return wordArr[0];
        }

        /// <summary>
        /// Like the split helpers below it, this keeps empty fields, so the array always has at
        /// least one element.
        /// </summary>
        public static string[] get_vals_DOT(string line)
        {
            char[] delimiters = new char[] { '.' };
            return line.Split(delimiters);
        }    

        public static string[] mSplit_Directory(string line)
        {
            char[] delimiters = new char[] { '\\' };
            return line.Split(delimiters);
        }

        public static string[] mSplit_Comma(string line)
        {
            char[] delimiters = new char[] { ',' };
            return line.Split(delimiters);
        }
    
        /// <summary>
        /// Splits on the colon ':' only.
        /// </summary>
        public static string[] mSplit_Semi_Colon(string line)
        {
            char[] delimiters = new char[] { ':' };
            return line.Split(delimiters);
        }

        public static string[] mSplit_HIPPEN(string line)
        {
            char[] delimiters = new char[] { '-' };
            return line.Split(delimiters);
        }

        public static string DateTime_To_String(DateTime inTime)
        {
            string outStr = "";
            // In a custom format, '/' is replaced by the current culture's date separator. Month
            // and day are not zero-padded, while hour, minute and second are.
            outStr = String.Format("{0:yyyy/M/d HH:mm:ss}",inTime);
            return outStr;
        }

        /// <summary>
        /// Builds "yyyy.MM.dd " with a trailing space.
        /// </summary>
        public static string Date_To_String(DateTime inTime)
        {
            string[] wordArr = new string[3];
            wordArr[0] = Convert.ToString(inTime.Year) + ".";
            wordArr[1] = Convert.ToString(inTime.Month) + ".";
            // A length of 2 means one digit plus the dot, so a leading zero is added. For example,
            // month 3 becomes "03.".
            if (wordArr[1].Length == 2) wordArr[1] = "0" + wordArr[1];
            wordArr[2] = Convert.ToString(inTime.Day) + " ";
            if (wordArr[2].Length == 2) wordArr[2] = "0" + wordArr[2];

            string outStr = "";
            for (int i = 0; i < 3; i++)
                outStr = outStr + wordArr[i];
            return outStr;
        }

        /// <summary>
        /// Builds "HH:mm:ss". Hour and minute carry their colon, so they are padded at length 2,
        /// and the bare second is padded at length 1.
        /// </summary>
        public static string Time_To_String(DateTime inTime)
        {
            string[] wordArr = new string[3];
            wordArr[0] = Convert.ToString(inTime.Hour) + ":";
            if (wordArr[0].Length == 2) wordArr[0] = "0" + wordArr[0];
            wordArr[1] = Convert.ToString(inTime.Minute) + ":";
            if (wordArr[1].Length == 2) wordArr[1] = "0" + wordArr[1];
            wordArr[2] = Convert.ToString(inTime.Second);
            if (wordArr[2].Length == 1) wordArr[2] = "0" + wordArr[2];

            string outStr = "";
            for (int i = 0; i < 3; i++)
                outStr = outStr + wordArr[i];
            return outStr;
        }

        /// <summary>
        /// Same layout as Date_To_String followed by Time_To_String, but each field reads
        /// DateTime.Now again.
        /// </summary>
        public static string NowDateTime_To_String()
        {
            string[] wordArr = new string[6];
            wordArr[0] = Convert.ToString(DateTime.Now.Year) + ".";
            wordArr[1] = Convert.ToString(DateTime.Now.Month) + "."; if (wordArr[1].Length == 2) wordArr[1] = "0" + wordArr[1];
            wordArr[2] = Convert.ToString(DateTime.Now.Day) + " "; if (wordArr[2].Length == 2) wordArr[2] = "0" + wordArr[2];
            wordArr[3] = Convert.ToString(DateTime.Now.Hour) + ":"; if (wordArr[3].Length == 2) wordArr[3] = "0" + wordArr[3];
            wordArr[4] = Convert.ToString(DateTime.Now.Minute) + ":"; if (wordArr[4].Length == 2) wordArr[4] = "0" + wordArr[4];
            wordArr[5] = Convert.ToString(DateTime.Now.Second); if (wordArr[5].Length == 1) wordArr[5] = "0" + wordArr[5];
            string outStr = "";
            for (int i = 0; i < 6; i++)
                outStr = outStr + wordArr[i];
            return outStr;
        }

        public static string NowDate_To_String()
        {
            string[] wordArr = new string[3];
            wordArr[0] = Convert.ToString(DateTime.Now.Year) + ".";
            wordArr[1] = Convert.ToString(DateTime.Now.Month) + "."; if (wordArr[1].Length == 2) wordArr[1] = "0" + wordArr[1];
            wordArr[2] = Convert.ToString(DateTime.Now.Day) + " "; if (wordArr[2].Length == 2) wordArr[2] = "0" + wordArr[2];

            string outStr = "";
            for (int i = 0; i < 3; i++)
                outStr = outStr + wordArr[i];
            return outStr;
        }

        public static string NowTime_To_String()
        {
            string[] wordArr = new string[3];
            wordArr[0] = Convert.ToString(DateTime.Now.Hour) + ":"; if (wordArr[0].Length == 2) wordArr[0] = "0" + wordArr[0];
            wordArr[1] = Convert.ToString(DateTime.Now.Minute) + ":"; if (wordArr[1].Length == 2) wordArr[1] = "0" + wordArr[1];
            wordArr[2] = Convert.ToString(DateTime.Now.Second); if (wordArr[2].Length == 1) wordArr[2] = "0" + wordArr[2];

            string outStr = "";
            for (int i = 0; i < 3; i++)
                outStr = outStr + wordArr[i];
            return outStr;
        }

        /// <summary>
        /// Splits on ':', ',' and tab, then joins the pieces with commas, so all three separators
        /// become commas. Empty pieces stay, so "1,3," comes back unchanged. Only an empty result
        /// becomes "0".
        /// </summary>
        public static string LastStr(string inString)
        {
            string OutString = "";
            string[] wordArr = get_vals(inString);
            OutString = "";
            for (int ii = 0; ii < wordArr.Length; ii++)
            {
                OutString = OutString + wordArr[ii];
                if (ii < wordArr.Length - 1) OutString = OutString + ",";
            }
            if (OutString == "") OutString = "0";

            return OutString;
        }

        /// <summary>
        /// Lists the 1-based positions of set bits, each followed by a comma. For example, 5 (bits
        /// 0 and 2) gives "1,3,", and 0 gives "0" through LastStr.
        /// </summary>
        public static string U64BitPin_To_Sring(UInt64 inVal)
        {
            string OutString = "";
            int[] mVal = new int[64];
            for (int ii = 0; ii < 64; ii++)
            {
                if (((inVal >> ii) & 0x1) == 1) mVal[ii] = 1; else mVal[ii] = 0;
            }

            for (UInt64 ii = 0; ii < 64; ii++)
            {
                if (mVal[ii] == 1)
                {
                    OutString = OutString + Convert.ToString(ii + 1);
                    OutString = OutString + ",";
                }
            }

            OutString = LastStr(OutString);

            return OutString;
        }

        /// <summary>
        /// Reads exactly 64 entries, so a shorter array throws IndexOutOfRangeException. Only
        /// entries equal to 1 are listed, as 1-based positions with trailing commas. With none, it
        /// returns "", not "0".
        /// </summary>
        public static string UInt64toStr(int[] inVal)
        {
            string OutString = "";           
            for (UInt64 ii = 0; ii < 64; ii++)
            {
                if (inVal[ii] == 1)
                {
                    OutString = OutString + Convert.ToString(ii + 1);
                    OutString = OutString + ",";
                }
            }           

            return OutString;
        }

        /// <summary>
        /// Same as the int[] overload, for UInt64 entries.
        /// </summary>
        public static string UInt64toStr(UInt64[] inVal)
        {
            string OutString = "";
            for (UInt64 ii = 0; ii < 64; ii++)
            {
                if (inVal[ii] == 1)
                {
                    OutString = OutString + Convert.ToString(ii + 1);
                    OutString = OutString + ",";
                }
            }

            return OutString;
        }

        /// <summary>
        /// Same listing over only the first 40 entries, so the array needs at least 40.
        /// </summary>
        public static string UInt40toStr(UInt64[] inVal)
        {
            string OutString = "";

            for (UInt64 ii = 0; ii < 40; ii++)
            {
                if (inVal[ii] == 1)
                {
                    OutString = OutString + Convert.ToString(ii + 1);
                    OutString = OutString + ",";
                }
            }

            return OutString;
        }

        /// <summary>
        /// Reverses bit order, so bit i moves to bit 63-i. For example, 1 becomes
        /// 0x8000000000000000. Adding the shifted bits equals OR-ing them because each lands on a
        /// distinct position.
        /// </summary>
        public static UInt64 UInt64toInVert(UInt64 inVal)
        {
            UInt64[] wVal = new UInt64[64];
            UInt64[] vVal = new UInt64[64];
            UInt64 rVal = 0;


            for (int ii = 0; ii < 64; ii++)
            {
                wVal[ii] = (inVal >> ii) & 0x1;
                vVal[ii] = 0;
            }

            for (int ii = 0; ii < 64; ii++)
            {
                vVal[ii] = wVal[ii] << (63 - ii);
            }

            rVal = 0;
            for (int ii = 0; ii < 64; ii++)
            {
                rVal = rVal + vVal[ii];
            }        

            return rVal;
        }

        /// <summary>
        /// Waits by polling the clock and calling Application.DoEvents, so queued UI messages,
        /// including event handlers, can run during the wait. With 0 the loop still runs at least
        /// once, because it continues while the target is not yet passed.
        /// </summary>
        public static void mDelay_ms(Int64 inVal)
        {
            DateTime sTime = DateTime.Now;
            DateTime nTime = sTime.AddMilliseconds((int)inVal);

            while (nTime >= sTime)
            {
                Application.DoEvents();
                sTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Splits s on ':', ',' and tab and hex-parses each field with MyHex2Dec. cDat must hold at
        /// least max(field count, 8) bytes. For example, "1A,2" sets 26, then 32, because a single
        /// digit is the high nibble, then zeros through index 7.
        /// </summary>
        public static void String2CanData(ref byte[] cDat, string s)
        {
                string[] tmpdat = get_vals(s);

                for (int i = 0; i < tmpdat.Length; i++) cDat[i] = Convert.ToByte(MyHex2Dec(tmpdat[i]));
                // Zero-fills the rest of the first 8 entries, so fewer fields never leave old
                // bytes there.
                if (tmpdat.Length < 8) { for (int i = tmpdat.Length; i < 8; i++) cDat[i] = 0; }
        }

        /// <summary>
        /// Same as the one-dimensional overload, writing into row inKey of cDat.
        /// </summary>
        public static void String2CanData(int inKey, ref byte[,] cDat, string s)
        {
            string[] tmpdat = get_vals(s);

            for (int i = 0; i < tmpdat.Length; i++) cDat[inKey, i] = Convert.ToByte(MyHex2Dec(tmpdat[i]));
            if (tmpdat.Length < 8) { for (int i = tmpdat.Length; i < 8; i++) cDat[inKey, i] = 0; }
        }

        /// <summary>
        /// Parses only 8-character input as four hex pairs, big-endian, into a UInt32. Any other
        /// length returns 0. For example, "0000012C" gives 300.
        /// </summary>
        public static UInt32 MyHex2Dec(byte inSize, string inStr)
        {
            char[] ch = inStr.ToCharArray();

            int tmp, tmp2;
            UInt32 returnval;
            tmp = 0; tmp2 = 0;
            returnval = 0;
            if (inStr.Length == 8)
            {
                UInt32 mVal;
                for (int i = 0; i < 4; i++)
                {
                    if (inStr.Length == 1)
                    {
                        tmp = Char2Byte(ch[i * 2]);
                        tmp2 = 0;
                    }
                    else
                    {
                        tmp = Char2Byte(ch[i*2]);
                        tmp2 = Char2Byte(ch[i * 2 + 1]);

                    }
                    mVal = (UInt32)((tmp<<4) + tmp2);
                    // Pair i lands in byte 3-i, so the first pair is the most significant byte.
                    returnval = returnval + (mVal << (3-i)*8);                
                }
            }

            return returnval;
        }

        /// <summary>
        /// The first char is the high nibble and the second the low; anything after that is
        /// ignored. For example, "1f" gives 31, and a single char counts as the high nibble, so "A"
        /// gives 160. An empty string throws IndexOutOfRangeException.
        /// </summary>
        public static int MyHex2Dec(string inStr)
        {
            char[] ch = inStr.ToCharArray();

            int tmp;
            int tmp2;
            tmp = 0;
            tmp2 = 0;
            if (inStr.Length == 1)
            {
                tmp = Char2Byte(ch[0]);
                tmp2 = 0;
            }
            else
            {
                tmp = Char2Byte(ch[0]);
                tmp2 = Char2Byte(ch[1]);

            }

            return tmp * 16 + tmp2;
        }

        /// <summary>
        /// Reads up to four hex digits with the rightmost as least significant. For example, "12C"
        /// gives 1*4096? No: vData holds C, 2 and 1, so the result is 1*256 + 2*16 + 12 = 300. More
        /// than four chars throws IndexOutOfRangeException, and "" gives 0.
        /// </summary>
        public static UInt16 MyHex2UInt16(string inStr)
        {
            int[] vData = new int[4];
            vData[0] = 0;
            vData[1] = 0;
            vData[2] = 0;
            vData[3] = 0;
            char[] ch = inStr.ToCharArray();


            for (int i = 0; i < inStr.Length; i++)
            {
                // Stores digits right to left, so vData[0] always holds the last character.
                vData[inStr.Length - 1 - i] = Convert.ToInt16(Char2Byte(ch[i]));                                
            }

            return Convert.ToUInt16((vData[3] * 256 * 16) + (vData[2] * 256) + (vData[1]*16) + vData[0]);

        }              

        /// <summary>
        /// Same two-digit rule as MyHex2Dec(string). Each nibble is at most 15, so the result is at
        /// most 255 and Convert.ToByte cannot overflow.
        /// </summary>
        public static byte MyHex2DecByte(string inStr)
        {
            char[] ch = inStr.ToCharArray();

            int tmp;
            int tmp2;
            tmp = 0;
            tmp2 = 0;
            if (inStr.Length == 1)
            {
                tmp = Char2Byte(ch[0]);
                tmp2 = 0;
            }
            else
            {
                tmp = Char2Byte(ch[0]);
                tmp2 = Char2Byte(ch[1]);

            }

            return Convert.ToByte(tmp * 16 + tmp2);
        }

        /// <summary>
        /// One char gives the high nibble only ("A" gives 160), and two chars give a normal byte
        /// ("1f" gives 31). Empty or three-character input throws IndexOutOfRangeException.
        /// </summary>
        public static byte MyHex2Byte(string inStr)
        {
            char[] ch = inStr.ToCharArray();

            int tmp,tmp1;
            int tmp2,tmp3;
            tmp = 0;
            tmp1 = 0;
            tmp2 = 0;
            tmp3 = 0;
            if (inStr.Length == 1)
            {
                tmp = Char2Byte(ch[0]);
                tmp1 = 0;
            }
            else if (inStr.Length == 2)
            {
                tmp = Char2Byte(ch[0]);
                tmp1 = Char2Byte(ch[1]);
            }
            else
            {
                tmp3  = Char2Byte(ch[0]);
                tmp2  = Char2Byte(ch[1]);
                tmp = Char2Byte(ch[2]);
                tmp1 = Char2Byte(ch[3]);
            }

            return (byte)((tmp) * 16 + tmp1 + tmp2 + tmp3);
        }
 
        /// <summary>
        /// Maps '0'-'9' and 'A'-'F' or 'a'-'f' to 0..15. Every other char, including the listed ':'
        /// to '@' cases, returns 0 without an exception.
        /// </summary>
        public static int Char2Byte(char c)
        {
            int rtn = 0;
            switch (c)
            {
                case '0':
                    rtn = 0;
                    break;
                case '1':
                    rtn = 1;
                    break;
                case '2':
                    rtn = 2;
                    break;
                case '3':
                    rtn = 3;
                    break;
                case '4':
                    rtn = 4;
                    break;
                case '5':
                    rtn = 5;
                    break;
                case '6':
                    rtn = 6;
                    break;
                case '7':
                    rtn = 7;
                    break;
                case '8':
                    rtn = 8;
                    break;
                case '9':
                    rtn = 9;
                    break;
                case 'A':
                case 'a':
                    rtn = 10;
                    break;
                case 'B':
                case 'b':
                    rtn = 11;
                    break;
                case 'C':
                case 'c':
                    rtn = 12;
                    break;
                case 'D':
                case 'd':
                    rtn = 13;
                    break;
                case 'E':
                case 'e':
                    rtn = 14;
                    break;
                case 'F':
                case 'f':
                    rtn = 15;
                    break;
                case ':':
                    break;
                case ';':
                    break;
                case '<':
                    break;
                case '=':
                    break;
                case '>':
                    break;
                case '?':
                    break;
                case '@':
                    break;
            }
        
            return rtn;
        }     

        public static string[] mSplit(string line)
        {
            // Splits on dot or tab and keeps empty fields.
            char[] delimiters = new char[] { '.','\t' };
            return line.Split(delimiters);
        }

        public static string[] get_vals(string line)
        {
            // Splits on colon, comma and tab. LastStr and String2CanData rely on this set.
            char[] delimiters = new char[] { ':', ',', '\t'};
            return line.Split(delimiters);
        }

        /// <summary>
        /// Splits on one delimiter and keeps empty fields. For example, ',' on "a,,b" gives three
        /// fields, which the indexed String_Convert_to_m* readers count on.
        /// </summary>
        public static string[] char_split(char inchar, string line)
        {
            char[] delimiters = { ' ' };
            delimiters[0] = inchar;
            return line.Split(delimiters);
        }

        /// <summary>
        /// Splits on two delimiters and drops empty fields. For example, ',' and ' ' on "a, ,b"
        /// give ["a","b"].
        /// </summary>
        public static string[] char_split(char inchar1, char inchar2, string line)
        {
            char[] delimiters = new char[] { ' ', ' ' };
            string[] tmpwordArr;
            string[] outWordArr;
            int index;

            delimiters[0] = inchar1;
            delimiters[1] = inchar2;
            tmpwordArr = line.Split(delimiters);
            // The first pass counts non-empty pieces to size the result array, and the second pass
            // copies them in order.
            index = 0;
            for (int i = 0; i < tmpwordArr.Length; i++)
                if (tmpwordArr[i] != "") index++;

            outWordArr = new string[index];
            
            index = 0;
            for (int i = 0; i < tmpwordArr.Length; i++)
            {
                if (tmpwordArr[i] != "")
                {
                    outWordArr[index++] = tmpwordArr[i];
                }
            }

            return outWordArr;
        }
    }
}
