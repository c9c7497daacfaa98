/*
 * Provides the edit view for a single person duty template and its view model. The view model
 * reads week and advanced schedules once into name-sorted lists and offers them as one list of
 * choices. A meal-ticket toggle tracks whether mealticketafterhours has a value, and validation
 * checks that value only while the toggle is on. An extra context button opens the write-through
 * dialog for a saved template.
 */
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Properties;
using Csbehere.Utils;
using JalnoTro;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Csbehere.Modules.PersonDutyTemplates
{
    /// <summary>
    /// Interaction logic for PersonDutyTemplateV.xaml
    /// </summary>
    public partial class PersonDutyTemplateV : UserControlBase
    {
        public PersonDutyTemplateV()
        {
            InitializeComponent();
        }
    }

    class PersonDutyTemplateVM : ItemVMBase<persondutytemplate>
    {
        public override string TabTitle => Csbehere.Properties.Labels.SablonaUvazku + ": " + CurrentItem.name;

        /// <summary>
        /// Loaded once in the constructor, so schedules added to the database later do not appear
        /// in this instance.
        /// </summary>
        System.Collections.Generic.ICollection<weekschedule> weekschedules;
        System.Collections.Generic.ICollection<advancedschedule> advancedschedules;

        public PersonDutyTemplateVM()
        {
            weekschedules = dbctx.weekschedules.OrderBy(ws => ws.name).ToList();
            advancedschedules = dbctx.advancedschedules.OrderBy(advs => advs.name).ToList();
        }

        /// <summary>
        /// Rebuilt on every read: week schedules first, then advanced schedules, then one entry
        /// with neither schedule set, each wrapped in a new WeekOrAdvancedSchedule.
        /// </summary>
        public System.Collections.Generic.IEnumerable<WeekOrAdvancedSchedule> WeekOrAdvancedSchedules
        {
            get
            {
                return weekschedules.Select(ws => new WeekOrAdvancedSchedule() { week = ws})
                    .Union(advancedschedules.Select(advs=>new WeekOrAdvancedSchedule() { advanced = advs }))
                    .Union(new WeekOrAdvancedSchedule[] { new WeekOrAdvancedSchedule() });
                                    
            }
        }

        protected override void CreateContextButtons(System.Collections.Generic.List<ButtonData> list)
        {
            base.CreateContextButtons(list);
            // The Propsat button runs WriteThrough and is enabled only while the template is not
            // new.
            list.Add(new ButtonData()
            {
                Command = new RelayCommand(() => WriteThrough(), () => !IsNew),
                Label = Labels.Propsat,
                Drawing = (Drawing)Application.Current.FindResource("_010_blogDrawingGroup")
            });
        }

        void WriteThrough()
        {
            var pdwtv = new PersonDutyWriteThroughV();
            pdwtv.Execute(CurrentItem);
        }

        public bool mealticketactive
        {
            get => _mealticketactive;
            // Turning the toggle off sets mealticketafterhours to null, so an earlier value is
            // lost; turning it on leaves the value unchanged.
            set {
                _mealticketactive = value;
                if (!_mealticketactive)
                {
                    CurrentItem.mealticketafterhours = null;
                }
                RaisePropertyChanged(nameof(mealticketactive));
            }
        }
        private bool _mealticketactive;

        protected override void DoSetCurrentItem(persondutytemplate value)
        {
            base.DoSetCurrentItem(value);
            // Sets the backing field directly, which skips the setter's clearing and its change
            // notification while an item is loaded.
            _mealticketactive = value.mealticketafterhours.HasValue;
        }
        
        protected override bool Validate()
        {
            if(!base.Validate())
            {
                return false;
            }

            // Only while the toggle is on must the hours exist and lie strictly between 0 and 100;
            // for example, both 100 and 0 fail, each with its own message.
            if(mealticketactive)
            {
                if(!CurrentItem.mealticketafterhours.HasValue)
                {
                    System.Windows.MessageBox.Show(Labels.ChybiHodinuUStravenek);
                    return false;
                }
                if (CurrentItem.mealticketafterhours.Value >= 100)
                {
                    System.Windows.MessageBox.Show(Labels.HodinyUStravenekMocVysoke);
                    return false;
                }
                
                if(CurrentItem.mealticketafterhours <= 0)
                {
                    System.Windows.MessageBox.Show(Labels.HodinyUStravenekMusiBytKladne);
                    return false;
                }
            }

            return true;
        }
    }
}
