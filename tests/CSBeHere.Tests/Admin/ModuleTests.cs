/*
 * Tests that drive the client's module view models directly. The schedule and rounding editors are
 * subclassed so that a save records the EF change tracker's entries instead of writing them, and
 * the month grid is built from presences made in memory. The door dialog and the DBF import filter
 * are reached through their members alone. Each test builds its own objects, and the editors are
 * disposed when their test ends.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using System.Windows.Input;
using Csbehere.Data.Other;
using Csbehere.Modules.WeekShedules;
using Csbehere.Modules.WorkTimeRoundings;
using JalnoTro;
using MilaLio.Data;
using MilaLio.Utils;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    // The module editors as the client opens them; the database write only records what would be written.
    class ScheduleEditor : WeekScheduleVM
    {
        /// <summary>
        /// Entity and state pairs captured at each successful save; the tests rely on it staying
        /// empty when Save refuses before reaching InternalSave.
        /// </summary>
        public readonly List<(object, EntityState)> Stored = new List<(object, EntityState)>();
        /// <summary>
        /// Makes the protected Save callable so a test runs the whole save path, checks included,
        /// and sees its result.
        /// </summary>
        public bool DoSave() => Save();
        /// <summary>
        /// Stands in for the database write; returning true tells Save the write succeeded.
        /// </summary>
        protected override bool InternalSave()
        {
            // Snapshot of every tracked entry, so a test can ask which entity would be added,
            // modified or left out.
            Stored.AddRange(dbctx.ChangeTracker.Entries().Select(e => (e.Entity, e.State)));
            return true;
        }
    }

    /// <summary>
    /// The same capture as ScheduleEditor, for the rounding module.
    /// </summary>
    class RoundingEditor : WorkTimeRoundingVM
    {
        public readonly List<(object, EntityState)> Stored = new List<(object, EntityState)>();
        public bool DoSave() => Save();
        protected override bool InternalSave()
        {
            Stored.AddRange(dbctx.ChangeTracker.Entries().Select(e => (e.Entity, e.State)));
            return true;
        }
    }

    public class ModuleTests
    {
        /// <summary>
        /// Hours as a TimeSpan, so H(6.5) is 06:30.
        /// </summary>
        static TimeSpan H(double hours) => TimeSpan.FromHours(hours);

        [Fact]
        public void WeekScheduleKeepsTheStandardStartInItsWindowSumsItsHoursAndPinsShiftsWhenNoLongerFloating()
        {
            // The using block disposes the view model when the test ends.
            using (var vm = new ScheduleEditor())
            {
                vm.InitInsert();
                vm.CurrentItem.name = "Ranní";
                // The start window is 07:00–09:00 and the end window 15:00–17:00, but the standard
                // start of 06:30 lies outside the start window.
                var tuesday = new shift { weekday = EnumDay.Tuesday, minfromtime = H(7), maxfromtime = H(9), standardfromtime = H(6.5), mintotime = H(15), maxtotime = H(17), hours = 8 };
                // Every window here is a single instant, so this shift cannot float.
                var monday = new shift { weekday = EnumDay.Monday, minfromtime = H(6), maxfromtime = H(6), standardfromtime = H(6), mintotime = H(14), maxtotime = H(14), hours = 8 };
                vm.CurrentItem.shifts.Add(tuesday);
                vm.CurrentItem.shifts.Add(monday);

                Assert.True(vm.IsFloating);
                // The maximum is taken from the earliest start to the latest end: Tuesday
                // 07:00–17:00 gives 10 h and Monday 06:00–14:00 gives 8 h, 18 in all.
                Assert.Equal(18, vm.MaxWeekHours);
                // The list shows the shifts by weekday.
                Assert.Equal(new[] { monday, tuesday }, CollectionViewSource.GetDefaultView(vm.CurrentItem.shifts).Cast<shift>());

                // 06:30 lies before the window 07:00–09:00.
                Assert.False(vm.DoSave());
                // Nothing was captured, so the refused save never reached InternalSave.
                Assert.Empty(vm.Stored);
                // 08:00 lies inside the window, so the next save passes.
                tuesday.standardfromtime = H(8);
                Assert.True(vm.DoSave());
                // The new schedule would be inserted.
                Assert.Contains((vm.CurrentItem, EntityState.Added), vm.Stored);

                // Turning floating off pins Tuesday's start to its latest start (09:00) and its
                // end to its earliest end (15:00).
                vm.IsFloating = false;
                Assert.Equal(new[] { H(9), H(9), H(15) }, new[] { tuesday.minfromtime, tuesday.standardfromtime, tuesday.maxtotime });
                // 14 is Tuesday's pinned 09:00–15:00, 6 h, plus Monday's 8 h.
                Assert.Equal(14, vm.MaxWeekHours);
                Assert.True(vm.DoSave());
            }

            // The shift dialog's start window may run past midnight.
            Assert.True(new ShiftEditorVMFloating(EnumDay.Friday, H(22), H(2), H(6), H(8), 8, H(1)).isok);
            // 12:00 lies outside the window that runs from 22:00 past midnight to 02:00.
            Assert.False(new ShiftEditorVMFloating(EnumDay.Friday, H(22), H(2), H(6), H(8), 8, H(12)).isok);
            // These are the Tuesday shift's values with its 06:30 start, refused here just as in
            // the save.
            Assert.False(new ShiftEditorVMFloating(EnumDay.Friday, H(7), H(9), H(15), H(17), 8, H(6.5)).isok);
        }

        [Fact]
        public void WeekScheduleRefusesAStandardStartOffAStartWindowOfOneInstant()
        {
            using (var vm = new ScheduleEditor())
            {
                vm.InitInsert();
                vm.CurrentItem.name = "Pevný začátek";
                // Floating only by its end window; the start may only be 07:00.
                var shift = new shift { weekday = EnumDay.Monday, minfromtime = H(7), maxfromtime = H(7), standardfromtime = H(8), mintotime = H(15), maxtotime = H(17), hours = 8 };
                vm.CurrentItem.shifts.Add(shift);

                // 08:00 differs from the only allowed start of 07:00, so the save is refused even
                // though the end may float.
                Assert.False(vm.DoSave());
                Assert.Empty(vm.Stored);
                shift.standardfromtime = H(7);
                Assert.True(vm.DoSave());
            }
        }

        [Fact]
        public void RoundingPauseTakesItsDefaultsOrNothingAndARemovedTransformationIsNotSaved()
        {
            // Checks the pause switch, which is backed by two nullable fields, and checks that a
            // deleted transformation is dropped before saving.
            using (var vm = new RoundingEditor())
            {
                vm.InitInsert();
                vm.CurrentItem.name = "Pauza";
                Assert.False(vm.CreatePauseActive);
                // Switching the pause on fills in the defaults: a pause of 0.5 h after 6 h.
                vm.CreatePauseActive = true;
                Assert.Equal((H(6), H(0.5)), (vm.CurrentItem.createpause_after.Value, vm.CurrentItem.createpause_length.Value));
                Assert.True(vm.CreatePauseActive);
                vm.CurrentItem.createpause_length = null;
                // With only one of the two values set, the getter throws instead of answering.
                Assert.Throws<Exception>(() => vm.CreatePauseActive);
                vm.CreatePauseActive = false;
                Assert.Null(vm.CurrentItem.createpause_after);

                var kept = new activityxform { condition = default(ActivityXFormCondition) };
                var removed = new activityxform();
                vm.CurrentItem.activityxforms.Add(kept);
                vm.CurrentItem.activityxforms.Add(removed);
                // Adding transformations counts as a change.
                Assert.True(vm.HasChanges);
                ((ICommand)vm.DeleteXForm).Execute(removed);
                // The removed transformation is absent from the captured entries, and the kept one
                // would be added.
                Assert.True(vm.DoSave());
                Assert.Contains((kept, EntityState.Added), vm.Stored);
                Assert.DoesNotContain(vm.Stored, s => s.Item1 == removed);
            }
        }

        [Fact]
        public void MonthGridPutsEachPresenceIntoTheDaysItTouchesAndCountsTheIncludedTime()
        {
            // A day and hour in the test's month.
            DateTime D(int day, int hour = 0) => new DateTime(2026, 3, day, hour, 0, 0);
            var work = new activity { name = "Práce", presencemode = PresenceMode.Working };
            // A night presence of 22:00 to 06:00 that crosses midnight into day 2.
            var night = new PersonPresence(null, null) { Activity = work, Interval = new Interval(D(1, 22), D(2, 6)), RoundedInterval = new Interval(D(1, 22), D(2, 6)), Pauses = new List<simplefromtoactivity>() };
            // A whole-day leave on day 10, backed by a vacation with only a note set.
            var leave = new PersonPresence(new vacation { note = "Dovolená" }) { Interval = new Interval(D(10), D(11)), RoundedInterval = new Interval(D(10), D(11)) };
            // Day 2 has a shift with a start window of 06:00–07:00 and an end window of
            // 14:00–15:00.
            var shift = new computepersonshifts_Result { mindatetimefrom = D(2, 6), maxdatetimefrom = D(2, 7), mindatetimeto = D(2, 14), maxdatetimeto = D(2, 15) };

            // The grid spans the whole month for person 3, with the end exclusive. The four nulls
            // are inputs that this test does not need.
            var month = new PersonMonth(new person { personid = 3 }, new Interval(D(1), new DateTime(2026, 4, 1)), new[] { night }, new[] { leave },
                null, null, null, null, new List<computepersonshifts_Result> { shift });

            // One PersonDay per day of the month.
            Assert.Equal(31, month.PersonDays.Count);
            // The night is split at midnight: 2 h on day 1 and 6 h on day 2.
            Assert.Equal(new[] { H(2), H(6) }, month.PersonDays.Take(2).Select(d => Assert.Single(d.Presence).NetIncludedLength));
            Assert.All(month.PersonDays.Skip(2), d => Assert.Empty(d.Presence));
            // Only the night's 2 + 6 h make up the total; the leave adds nothing to it.
            Assert.Equal("8:00", month.TotalTimeRounded);
            // Day 2's shift time runs from the earliest start, 06:00, to the latest end, 15:00,
            // which is 9 h.
            Assert.Equal(new Interval(D(2, 6), D(2, 15)).Length, Assert.Single(month.PersonDays[1].ShiftTime).Length);
            // Day 1 has no shift, even though the night presence begins there.
            Assert.Empty(month.PersonDays[0].Shifts);
            // The unconfirmed leave of the 10th still waits for authorization.
            Assert.Same(leave, Assert.Single(month.PersonDays[9].Holidays).PersonPresence);
            // The unconfirmed leave makes the month report that something is not yet authorized.
            Assert.True(month.ContainsNonAuthorized());

            // A public holiday has no Vacation; adding an absence or a presence over it is for the row's person.
            var holiday = new PersonPresence((vacation)null) { Interval = new Interval(D(20), D(21)), RoundedInterval = new Interval(D(20), D(21)) };
            // Index 19 is day 20.
            var entry = Assert.Single(new PersonMonth(new person { personid = 3 }, new Interval(D(1), new DateTime(2026, 4, 1)), new PersonPresence[0], new[] { holiday },
                null, null, null, null, new List<computepersonshifts_Result>()).PersonDays[19].Holidays);
            // The private _personID is read by reflection; the holiday's entry carries the row's
            // person, 3.
            Assert.Equal(3, typeof(PersonDayPresence).GetProperty("_personID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(entry));
        }

        // The door-opening dialog offers presets in seconds and hands the controller milliseconds.
        [Fact]
        public void OpenDoorPresetOfFiveMinutesGivesTheLongestOpeningInsteadOfWrappingRound()
        {
            // The dialog is created without running any constructor, so only the members used
            // below are exercised.
            var dialog = (Csbehere.Modules.Controllers.OpenDoorDialog)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Csbehere.Modules.Controllers.OpenDoorDialog));
            // The setter takes seconds and the getter returns milliseconds: 60 becomes 60000.
            dialog.OpenFor = 60;
            Assert.Equal(60000, dialog.OpenFor);
            // The largest preset, five minutes by the test's name, would be 300000 ms, which is
            // beyond a ushort. The expected value is 65535, the largest a ushort holds.
            dialog.OpenFor = dialog.Options.Max();
            Assert.Equal(ushort.MaxValue, dialog.OpenFor);
        }

        // The DBF person import maps a VYRAZEN column to "skip the row"; an empty cell (read as null)
        // does not skip it.
        [Fact]
        public void DbfImportTakesARowWhoseSkipCellIsEmpty()
        {
            // WPF allows only one Application per AppDomain, so an existing one is reused.
            var app = System.Windows.Application.Current ?? new System.Windows.Application();
            // These are the labels that the import's columns read when they are built.
            app.Resources["Label_persongroup"] = "Skupina osob";
            app.Resources["Label_team"] = "Tým";
            var skip = DbfSkipFilter();

            // An empty cell, read as null, still imports the row, as does false; only true skips
            // it.
            Assert.True(skip.ImportIt(null));
            Assert.True(skip.ImportIt(false));
            Assert.False(skip.ImportIt(true));
        }

        // Kept apart so that the import's columns, which read the labels above, are made only once
        // the labels are there.
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Skola.DBFImportPersons.TargetColumn_Filter DbfSkipFilter() =>
            (Skola.DBFImportPersons.TargetColumn_Filter)Assert.Single(Skola.DBFImportPersons.TargetColumns_Bool);
    }
}
