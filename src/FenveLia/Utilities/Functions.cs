/*
 * Formats a time to the minute: digits joined by an underscore for file names, or a readable date
 * and time otherwise.
 */
using System;

namespace FenveLia.Utilities
{
    public static class Functions
    {
        public static string GetTimestampWithHoursAndMinutes(DateTime dateTime, bool forFileName)
        {
            return dateTime.ToString(forFileName ? "yyyyMMdd_HHmm" : "yyyy-MM-dd HH:mm");
        }
    }
}
