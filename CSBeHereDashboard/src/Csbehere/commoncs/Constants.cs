/*
 * Holds shared display constants: half-hour range labels, two-letter Czech weekday labels, yes/no
 * words, and a numbered list of Wiegand activities kept both as a dictionary and as a key-sorted
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.commoncs
{
    class Constants
    {
        /// <summary>
        /// common calendar constants
        /// </summary>
        /// 
        public const string CALENDAR_FIRSTHALFHOUR = "0 - 30";
        public const string CALENDAR_SECONDHALFHOUR = "30 - 60";
        public const string CALENDAR_MONDAY = "Po";
        public const string CALENDAR_TUESDAY = "Út";
        public const string CALENDAR_WEDNESDAY = "St";
        public const string CALENDAR_THURSDAY = "Čt";
        public const string CALENDAR_FRIDAY = "Pá";
        public const string CALENDAR_SATURDAY = "So";
        public const string CALENDAR_SUNDAY = "Ne";

        /// <summary>
        /// Index 0 is Monday and 6 is Sunday, so a DayOfWeek value (Sunday = 0) cannot index this
        /// array directly; shift it first, for example ((int)DayOfWeek.Sunday + 6) % 7 = 6 gives
        /// Sunday's label.
        /// </summary>
        public static readonly String[] CALENDAR_DAYS = { CALENDAR_MONDAY, CALENDAR_TUESDAY, CALENDAR_WEDNESDAY, CALENDAR_THURSDAY, CALENDAR_FRIDAY, CALENDAR_SATURDAY, CALENDAR_SUNDAY };

        /// <summary>
        /// common bool constants
        /// </summary>

        public const string BOOL_TRUE = "Ano";
        public const string BOOL_FALSE = "Ne";

        public static Dictionary<int, string> WiegandActivitiesDict = new Dictionary<int, string>() {
            { 0, "0 - Tužka a papír" },
            { 1, "1 - Příbor" },
            { 2, "2 - Auto" },
            { 3, "3 - Křížek" },
            { 4, "4 - Symbol červeného kříže" },
            { 5, "5 - Paragraf" },
            { 6, "6 - Rodina" },
            { 7, "7 - Palma" },
            { 8, "8 - Křeslo" },
            { 9, "9 - Hvězda" },
            { 10, "10 - Domeček" },
            { 11, "11 - Zámek" },
        };

        /// <summary>
        /// Sorted copy taken once at type initialization, giving keys 0 through 11 in order
        /// regardless of dictionary enumeration order. It relies on WiegandActivitiesDict being
        /// declared above it, since static initializers run in textual order, and later changes to
        /// the dictionary do not reach this list.
        /// </summary>
        public static List<KeyValuePair<int, string>> WiegandActivitiesList = WiegandActivitiesDict.OrderBy(kv => kv.Key).ToList();
    }

    class ApplicationConstants {
        /// <summary>
        /// Application title
        /// </summary>
        public const String APP_NAME = "CS BeHere";
    }
}
