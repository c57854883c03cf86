// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
using System.Globalization;

namespace SMAH1.Persian
{
    /// <summary>A date in the Persian (solar hijri) calendar.</summary>
    public class Date
    {
        public Date(System.DateTime value)
        {
            var calendar = new PersianCalendar();
            Year = calendar.GetYear(value);
            Month = calendar.GetMonth(value);
            DayOfMonth = calendar.GetDayOfMonth(value);
        }

        public int Year { get; }
        public int Month { get; }
        public int DayOfMonth { get; }
    }
}
