using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Csbehere.SpecificControls;
using JalnoTro;
using MilaLio.Utils;
using Xunit;

namespace CSBeHere.Tests.Admin
{
    public class PersonEditorTests
    {
        static DateTime D(int day) => new DateTime(2026, 3, day);
        static vacationex V(int from, int to) => new vacationex { vacation = new vacation { datefrom = D(from), dateto = D(to) } };

        // The absences list of the person editor and the dashboard shows those meeting the chosen
        // interval, both days of an absence and of the interval included.
        [Fact]
        public void AbsencesShownAreThoseMeetingTheIntervalAndAMissingBoundLimitsNothing()
        {
            var vm = new VacationEditVM(null, null, false);
            var raised = new List<string>();
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            var before = V(1, 4);
            var endsOnFrom = V(2, 5);
            var inside = V(8, 9);
            var startsOnTo = V(15, 20);
            var after = V(16, 18);
            var across = V(1, 31);
            var all = new[] { before, endsOnFrom, inside, startsOnTo, after, across };

            vm.IntervalFrom = D(5);
            vm.IntervalTo = D(15);
            // Each change asks the view to filter anew; setting the same bound again does not.
            vm.IntervalTo = D(15);
            Assert.Equal(2, raised.Count(n => n == nameof(VacationEditVM.FilterDate)));
            Assert.Equal(new[] { endsOnFrom, inside, startsOnTo, across }, all.Where(v => vm.FilterDate(v)));

            vm.IntervalFrom = null;
            Assert.Equal(new[] { before, endsOnFrom, inside, startsOnTo, across }, all.Where(v => vm.FilterDate(v)));
            vm.IntervalTo = null;
            Assert.Equal(all, all.Where(v => vm.FilterDate(v)));
        }

        // When the database reports a change of the person's absences, the list is built anew and
        // an absence added to it still marks the editor as changed.
        [Fact]
        public void AbsenceAddedAfterTheListWasReloadedMarksTheEditorChanged()
        {
            var vm = new VacationEditVM(null, null, false);
            typeof(VacationEditVM).GetMethod("vacationChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(vm, new object[] { new SqlNotificationEventArgs(SqlNotificationType.Change, SqlNotificationInfo.Update, SqlNotificationSource.Data) });

            Assert.False(vm.HasCheckedItems);
            vm.AllVacations.Add(V(1, 4));
            Assert.True(vm.ItemChangedFlag);
            Assert.True(vm.HasCheckedItems);
        }
    }
}
