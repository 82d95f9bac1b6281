/*
 * Mirrors a native card record for interop, laid out sequentially in field order; each byte array
 * is marshaled inline at its fixed size.
 */
namespace HR
{
    using System.Runtime.InteropServices;

    internal struct ATTCARD
    {
        public int nFileSort;
        public int nCardID;
        /// <summary>
        /// Marshaled as exactly 7 inline bytes, so assign a 7-byte array before marshaling.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        public byte[] strPersonID;
        public int nGrade;
        public int nAttGroup;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=4)]
        public byte[] strUserKey;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8)]
        public byte[] strName;
        public int nYear;
        public int nMonth;
        public int nDay;
    }
}
