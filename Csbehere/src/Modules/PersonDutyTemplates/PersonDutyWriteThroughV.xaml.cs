/*
 * Pushes chosen groups of a template's values onto every employment in the template's
 * personduties. The dialog shows the checkboxes bound to the view model's flags, and OK closes it
 * with a true result; only then does Execute call DoIt. DoIt changes the loaded entities in
 * memory.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Csbehere.Properties;
using JalnoTro;

namespace Csbehere.Modules.PersonDutyTemplates
{
    class PersonDutyWriteThroughVM
    {
        public persondutytemplate DutyTemplate { get; private set; }

        /// <summary>
        /// Each group starts checked, so by default every group is copied.
        /// </summary>
        public bool WeekHours
        {
            get; set;
        } = true;
        public bool DayHours
        {
            get; set;
        } = true;
        public bool Schedule
        {
            get; set;
        } = true;
        public bool Reporting
        {
            get; set;
        } = true;
        public bool MealTicket
        {
            get; set;
        } = true;
        
        public PersonDutyWriteThroughVM(persondutytemplate pdt)
        {
            DutyTemplate = pdt;
            // The from/to group starts checked only when the template has a fromdate.
            FromTo = DutyTemplate.fromdate.HasValue;
        }

        public bool FromTo { get;set; }

        public void DoIt()
        {
            foreach (var b in DutyTemplate.personduties)
            {
                if (WeekHours)
                {
                    b.weekhours = DutyTemplate.weekhours;
                }
                if (DayHours)
                {
                    b.dayhours = DutyTemplate.dayhours;
                }
                if (FromTo)
                {
                    b.fromdate = DutyTemplate.fromdate.Value;
                    b.todate = DutyTemplate.todate;
                }
                if(Schedule)
                {
                    // Reuses the current schedule when it starts today; otherwise it adds one
                    // dated today. This way, repeated runs on the same day do not stack extra
                    // schedules.
                    var schdl = b.currentschedule?.fromdate == DateTime.Today ? b.currentschedule : b.AddNewSchedule(DateTime.Today);
                    schdl.weekschedule = DutyTemplate.weekschedule;
                    schdl.advancedschedule = DutyTemplate.advancedschedule;
                }
                if(Reporting)
                {
                    b.reportingtype = DutyTemplate.reportingtype;                    
                    // Reporting copies the wage fields as well as the reporting type.
                    b.fixedwage = DutyTemplate.fixedwage;
                    b.hourlywage = DutyTemplate.hourlywage;
                }
                if(MealTicket)
                {
                    b.mealticketafterhours = DutyTemplate.mealticketafterhours;
                }
            }
        }
    }

    /// <summary>
    /// Asks which groups of the template's values to push to its employments, then pushes them.
    /// </summary>
    public partial class PersonDutyWriteThroughV : Window
    {
        public PersonDutyWriteThroughV()
        {
            InitializeComponent();
        }

        public void Execute(persondutytemplate pdt)
        {
            var vm = new PersonDutyWriteThroughVM(pdt);
            DataContext = vm;
            // ShowDialog blocks until the window closes; cancelling or closing without OK leaves
            // every employment untouched.
            if (ShowDialog() == true)
                vm.DoIt();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
