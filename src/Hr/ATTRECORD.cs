/*
 * Holds one attendance record, its time split into integer parts, laid out in field order for
 * marshaling.
 */
namespace HR
{
    using System.Runtime.InteropServices;

    internal struct ATTRECORD
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        public byte[] strPersonID;
        public int nYear;
        public int nMonth;
        public int nDay;
        public int nHour;
        public int nMinute;
        public int nSecond;
        /// <summary>
        /// A bool struct field marshals as a 4-byte value by default.
        /// </summary>
        public bool bOnDuty;
        public bool bBC;
        public int nDMAdr;
    }
}
