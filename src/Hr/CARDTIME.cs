/*
 * Holds a date and time split into integer fields, plus a weekday value.
 */
namespace HR
{
    internal struct CARDTIME
    {
        public int nYear;
        public int nMonth;
        public int nDay;
        public int nHour;
        public int nMinute;
        public int nSecond;
        public int nWeek;
    }
}
