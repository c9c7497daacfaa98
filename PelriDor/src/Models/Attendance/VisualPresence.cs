/*
 * Turns one computed presence into display values for a day timeline drawn in SVG: formatted times
 * and lengths, the ids needed for actions on it, a bar for the rounded interval, an optional bar
 * for the unrounded edges and one bar for each pause. Bar converts a start time and a length into
 * percentages of a 24-hour day and derives colour bytes, opacity and an icon. The caller supplies
 * the visible window both unrounded and rounded, and those bounds, not the presence's own
 * interval, decide where the bars start and end. Duration is the rounded length in hours minus the
 * visible part of each pause.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using MilaLio.Data;
using MilaLio.Utils;
using PelriDor.Extensions;
using System.Resources;
using PelriDor.Controllers;

namespace PelriDor.Models.Attendance
{
    public class VisualPresence
    {
        public enum Icon { None, Exclamation, OK, SW }
      
        public double Duration { get; }
        public Bar Rounded { get; }
        public Bar UnRounded { get; }
        public string ActivityName { get; }
        public string AreaName { get; }
        public string From { get; } = "";
        public string To { get; } = "";
        public string Length { get; }
        public List<Bar> Pauses { get; } = new List<Bar>();
        public bool IsAuthorizable { get; }
        public bool IsOpen { get; }
        public int? Authenticationid { get; }
        public int PersonId { get; }
        public int? Vacationid { get; }
        public PresenceType Type { get; }
        public DateTime? PresenceEnd { get; }
        public string Base64Identifier { get; }
        
      

        public VisualPresence(PersonPresence presence, DateTime visualStart, DateTime visualEnd, DateTime visualStartRoundend, DateTime visualEndRounded, string base64Identifier = null)
        {
            Base64Identifier = base64Identifier;
            // Each time is shown as the real value first, with the rounded time in parentheses.
            From = $"{presence.Interval.From:dd. MMMM HH:mm} ({presence.RoundedInterval.From:HH:mm})";
            To = presence.IsOpen ? "---" : $"{presence.Interval.To:dd. MMMM HH:mm} ({presence.RoundedInterval.To:HH:mm})";
            // Only closed, real presences that are not yet authorized can be authorized.
            IsAuthorizable = !presence.IsOpen && presence.Type == PresenceType.Real && presence.AuthorizationState == AuthState.notAuthorized;
            IsOpen = presence.IsOpen;
            Type = presence.Type;

            if (presence.Type == PresenceType.Vacation)
            {
                // A vacation without a vacation record leaves PersonId at 0 and Vacationid null;
                // otherwise PersonId is the creator's id, and createdby must have a value.
                if (presence.Vacation != null)
                {
                    PersonId = presence.Vacation.createdby.Value;
                    Vacationid = presence.Vacation.vacationid;
                }
            }
            else
            {
                PersonId = presence.Presence.personid;
                Authenticationid = presence.Presence.startauthentication?.authenticationid;
                AreaName = presence.Area?.name;
            }
            

            Rounded = new Bar(presence, visualStartRoundend, visualEndRounded);

            Duration = presence.RoundedInterval.Length.TotalHours;
            ActivityName = presence.Activity?.name;
            Length = $"{presence.Interval.Length:d\\.hh\\:mm\\:ss} ({presence.RoundedInterval.Length:d\\.hh\\:mm\\:ss})";

            foreach (simplefromtoactivity pause in presence.Pauses)
            {
                // Only pauses that overlap the visible window are drawn, each clipped to it; e.g.
                // a pause from 11:50 to 12:20 in a window from 12:00 to 16:00 gives a 20-minute
                // bar from 12:00, and 20 minutes come off Duration.
                if (pause.To > visualStart && pause.From < visualEnd)
                {
                    var pauseIntersection = pause.Intersect(new Interval(visualStart, visualEnd));
                    // A pause without an activity uses a fixed colour constant.
                    int color = pause.Activity == null ? unchecked((int)0xC0FFFFFF) : pause.Activity.color;
                    Pauses.Add(new Bar(color, presence.Area?.color, pauseIntersection.From, pauseIntersection.Length, string.Empty,null,null,null));
                    Duration -= pauseIntersection.Length.TotalHours;
                }
            }
        

            // The unrounded bar is built only where the real window reaches past the rounded one.
            // On both sides it spans the whole visible window; only at the start, its end is
            // pulled in by 3 minutes; only at the end, its start is pushed out by 3 minutes;
            // otherwise UnRounded stays null.
            if (visualStart < visualStartRoundend && visualEnd > visualEndRounded)
            {
                UnRounded = new Bar(0, 0, visualStart, visualEnd - visualStart, string.Empty, null, null,null);
            }
            else
            {
                if (visualStart < visualStartRoundend)
                {
                    UnRounded = new Bar(0, 0, visualStart, (visualEnd.AddMinutes(-3)) - visualStart, string.Empty, null, null,null);
                }
                else
                {
                    if (visualEnd > visualEndRounded)
                    {
                        UnRounded = new Bar(0, 0, visualStart.AddMinutes(3), visualEnd - visualStart.AddMinutes(3), string.Empty, null, null,null);
                    }
                }
            }

            // Null for an open presence, whose end is not known yet.
            PresenceEnd = presence.IsOpen ? null : (DateTime?)presence.Interval.To;
        }


        /// <summary>
        /// Position and colour of one rectangle on the day axis, with positions given as
        /// percentages of 24 hours.
        /// </summary>
        public class Bar
        {
            public string SvgTo { get; }
            public string SvgFrom { get; }
            public string SvgMiddle { get; }
            public string SvgOpacity { get; }
            public byte[] ActivityRGB { get; }
            public byte[] AreaRGB { get; }
            public string Note { get; } = string.Empty;

            private Icon icon;
            public Icon Icon { get { return icon; } }

            /// <summary>
            /// Maps a decoration string to an icon; any other value, null included, gives
            /// Icon.None.
            /// </summary>
            public void SetIcon(string decoration)
            {
                switch (decoration)
                {
                    case "!":
                        icon = Icon.Exclamation;
                        break;
                    case "✓":
                        icon = Icon.OK;
                        break;
                    case "SW":
                        icon = Icon.SW;
                        break;
                    default:
                        icon = Icon.None;
                        break;
                }
            }
            public Bar(PersonPresence presence, DateTime? visualStart, DateTime? visualEnd) : this(presence.Activity?.color, presence.Area?.color, presence.RoundedInterval.From, presence.RoundedInterval.Length, presence.DecoratedType, presence.Note, visualStart, visualEnd)
            {
            }

            public Bar(int? activityColor, int? areaColor, DateTime from, TimeSpan length, string decoration, string note, DateTime? visualStart, DateTime? visualEnd)
            {
                // BitConverter splits each colour into four bytes in machine byte order; a missing
                // activity colour becomes 0.
                ActivityRGB = BitConverter.GetBytes(activityColor ?? 0);
                if (areaColor != null)
                {
                    AreaRGB = BitConverter.GetBytes(areaColor.Value);
                }
                else
                {
                    AreaRGB = null;
                }

                // When given, the visual bounds replace the start and length passed in, so the bar
                // covers only the visible part.
                if (visualStart != null)
                    from = visualStart.Value;
                if (visualEnd != null)
                    length = visualEnd.Value - from;

                // Example: a start of 06:00 with a length of 2 h gives fromFactor = 360 * 100 /
                // 1440 = 25 and middleLength = 480 * 100 / 1440 - 25 ≈ 8.333, so SvgTo holds a
                // width, not an end, and SvgMiddle ≈ 29.167. Only the time of day is used, so a
                // bar that passes midnight ends beyond 100.
                float fromFactor = (float)(from.TimeOfDay.TotalMinutes * 100.0 / 1440);
                float middleLength = (float)((from.TimeOfDay + length).TotalMinutes * 100.0 / 1440 - fromFactor);
                // Invariant culture keeps a dot as the decimal separator, as SVG numbers require.
                SvgFrom = fromFactor.ToString("0.###", CultureInfo.InvariantCulture);
                SvgTo = middleLength.ToString("0.###", CultureInfo.InvariantCulture); ;
                SvgMiddle = (fromFactor + middleLength / 2).ToString("0.###", CultureInfo.InvariantCulture);
                SetIcon(decoration);
                Note = string.IsNullOrEmpty(note) ? string.Empty : note;

                // Opacity is the fourth colour byte scaled to the range 0 to 1, e.g. 255 gives 1,
                // so an activity colour of 0 gives opacity 0.
                SvgOpacity = (ActivityRGB[3] / 255.0).ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

    }
}
