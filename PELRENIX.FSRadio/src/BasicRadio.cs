/*
 * Holds one radio's active and standby frequencies, both as packed BCD integers and as display
 * strings. The two forms are not kept in step automatically: callers refresh them with
 * SetReadOutsFromBCD, SetBCDFromReadOuts or the convertToReadout flag. The converters use four BCD
 * digits after an implied leading 1, so 0x2345 stands for "123.45".
 */
using System;

namespace PELRENIX.FSRadio
{
    public class BasicRadio
    {
        public enum READ_OUT_GROUP { INTEGER, FRACTION };
        public enum PULSE_DIRECTION { UP, DOWN };
        public enum RADIO_TYPE { NAV, COM };

        private string _activeReadOut;
        private string _standbyReadOut;
        private int _activeFrequencyBCD;
        private int _standbyFrequencyBCD;

        public BasicRadio()
        {
            _activeReadOut = null;
            _standbyReadOut = null;
            _activeFrequencyBCD = 0;
            _standbyFrequencyBCD = 0;
        }

        public BasicRadio(int activeFrequencyBCD, int standbyFrequencyBCD, bool convertToReadOut)
        {
            _activeFrequencyBCD = activeFrequencyBCD;
            _standbyFrequencyBCD = standbyFrequencyBCD;
            if(convertToReadOut)
                SetReadOutsFromBCD();
        }

        /// <summary>
        /// Only the readouts are set here, so the BCD fields stay 0 until SetBCDFromReadOuts is
        /// called.
        /// </summary>
        public BasicRadio(string activeFrequencyBCD, string standbyFrequencyBCD)
        {
            _activeReadOut = activeFrequencyBCD;
            _standbyReadOut = standbyFrequencyBCD;
        }

        public void SetReadOutsFromBCD()
        {
            _activeReadOut = ConvertBCDToString(_activeFrequencyBCD);
            _standbyReadOut = ConvertBCDToString(_standbyFrequencyBCD);
        }

        /// <summary>
        /// Both readouts must be non-null, because ConvertStringToBCD reads value.Length.
        /// </summary>
        public void SetBCDFromReadOuts()
        {
            _activeFrequencyBCD = ConvertStringToBCD(_activeReadOut);
            _standbyFrequencyBCD = ConvertStringToBCD(_standbyReadOut);
        }

        public int GetActiveFrequencyBCD()
        {
            return _activeFrequencyBCD;
        }

        public int GetStandbyFrequencyBCD()
        {
            return _standbyFrequencyBCD;
        }

        public void SetActiveFrequency(int frequencyBCD, bool convertToReadout)
        {
            _activeFrequencyBCD = frequencyBCD;
            if (convertToReadout)
                _activeReadOut = ConvertBCDToString(_activeFrequencyBCD);
        }

        public string GetActiveReadOut()
        {
            return _activeReadOut;
        }

        /// <summary>
        /// Reads the low four nibbles, least significant first, and prints them high to low after a
        /// literal 1. Higher bits are ignored, and a nibble above 9 prints as two digits. Example:
        /// 0x2345 gives nibbles 5, 4, 3, 2 and returns "123.45".
        /// </summary>
        public static string ConvertBCDToString(int bcdValue)
        {
            byte[] values = new byte[4];

            for (int i = 0; i < 4; i++)
            {
                values[i] = Convert.ToByte(bcdValue & 0xF);
                bcdValue >>= 4;
            }

            return string.Format("1{0}{1}.{2}{3}", values[3], values[2], values[1], values[0]);
        }

        /// <summary>
        /// Starts at index 1 to skip the leading 1 and skips non-digits such as the dot, shifting
        /// each digit in as a nibble. Example: "123.45" reads 2, 3, 4, 5 and returns 0x2345.
        /// </summary>
        public static int ConvertStringToBCD(string value)
        {
            int bcdValue = 0;

            for (int i = 1; i < value.Length; i++) {
                char asciiValue = value[i];
                if (asciiValue < '0' || asciiValue > '9')
                    continue;
                byte val = Convert.ToByte(asciiValue - '0');
                bcdValue <<= 4;
                bcdValue += val;
            }

            return bcdValue;
        }
    }
}
