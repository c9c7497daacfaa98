/*
 * Lets the user build an advanced schedule as an ordered list of week schedules, reordered by
 * dragging rows and extended by dropping a week schedule or picking several in a dialog. The view
 * remembers where the left button went down, starts a drag carrying the selected item in a
 * DragInfo once the pointer moves more than 3 pixels, and on drop works out the target row from
 * the pointer and edits the grid's bound list. The view model works on a detached copy of the
 * schedule's weeks. After each change, weekorder is renumbered 0..n-1 to match list position. Save
 * copies that list back into the entity before the base save runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JalnoTro;
using Csbehere.Utils;
using System.Windows.Controls.Primitives;
using Lantavex.UI.Generic;
using Csbehere.CommonControls;

namespace Csbehere.Modules.AdvancedSchedules
{
    /// <summary>
    /// Wraps the dragged object so the drop handler can fetch it by the DragInfo type, whatever the
    /// inner object is.
    /// </summary>
    class DragInfo
    {
        public Type DragObjectType => Data.GetType();
        public Object Data { get; private set; }
        
        public DragInfo(Object data)
        {
            Data = data;
        }
    }

    public partial class AdvancedScheduleV
    {
        private System.Windows.Point _startPoint;
        private const float _minDist = 3f;

        public AdvancedScheduleV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Records the press point relative to the selector so the move handler can tell a click
        /// from a drag.
        /// </summary>
        private void Schedule_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Selector i = sender as Selector;
            if (i != null)
            {
                _startPoint = e.GetPosition(i);
            }
        }

        private void Schedule_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Selector i = sender as Selector;
            if(i != null)
            {
                // Moving 3 pixels or less on both axes does not start a drag. This keeps plain
                // clicks and small jitter from starting one.
                if (Math.Abs(_startPoint.X - e.GetPosition(i).X) > 3 || Math.Abs(_startPoint.Y - e.GetPosition(i).Y) > 3)
                {
                    if (i.SelectedItem != null && e.LeftButton == MouseButtonState.Pressed)
                    {
                        // The selected item is wrapped so that PreviewDrop can recognise the
                        // payload; only a Move effect is offered.
                        DragDrop.DoDragDrop(i, new DragInfo(i.SelectedItem), DragDropEffects.Move);
                    }
                }
            }
        }

        private void Schedule_PreviewDrop(object sender, DragEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            DragInfo dragged = e.Data.GetData(typeof(DragInfo)) as DragInfo;
            // Only a DataGrid target with a DragInfo holding an advancedscheduleweek (reorder) or
            // a weekschedule (insert) is handled; anything else is left for other handlers.
            if (dg == null || dragged == null || !(dragged.Data is advancedscheduleweek || dragged.Data is weekschedule))
            {
                e.Handled = false;
                return;
            }
            // Only an existing week has a position to remove from; a dropped weekschedule keeps -1
            // and nothing is removed.
            int origIndex = -1;
            if(dragged.Data is advancedscheduleweek)
            {
                origIndex = dg.Items.IndexOf(dragged.Data);
            }
            int newIndex = -1;
            IList il = dg.ItemsSource as IList;
            if(il != null)
            {
                // Row hit-testing needs generated containers; if they are not ready, newIndex
                // stays -1 and the item is appended.
                if (dg.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    foreach (Object item in dg.Items)
                    {
                        DataGridRow container = dg.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
                        if (container != null)
                        {
                            Point p = MouseUtils.GetCorrectPosition(container);
                            if(p.X > 0 && p.Y > 0 && p.X < container.ActualWidth && p.Y < container.ActualHeight)
                            {
                                // The upper half of a row inserts before it and the lower half
                                // after it. For example, a pointer in the lower half of row 1
                                // gives newIndex 2.
                                if (p.Y < (container.ActualHeight / 2))
                                {
                                    newIndex = dg.Items.IndexOf(item);
                                    break;
                                }
                                else
                                {
                                    newIndex = dg.Items.IndexOf(item) + 1;
                                    break;
                                }
                            } 
                        }
                    }
                }
                if (newIndex == -1)
                {
                    // A drop below the last row or outside any row appends at the end.
                    newIndex = il.Count;
                }
                advancedscheduleweek insItem = null;
                if (dragged.Data is advancedscheduleweek)
                {
                    // Removing first shifts every later index down by one. Dragging row 0 to
                    // newIndex 2 therefore becomes 1, and the item lands just after the old row 1.
                    il.RemoveAt(origIndex);
                    if(origIndex < newIndex)
                    {
                        newIndex--;
                    }
                    insItem = (advancedscheduleweek)dragged.Data;
                }
                else if (dragged.Data is weekschedule && DataContext is AdvancedScheduleVM)
                {
                    // A dropped weekschedule becomes a new week of the schedule being edited. Its
                    // order is set by the renumbering below.
                    insItem = new advancedscheduleweek
                    {
                        weekschedule = (weekschedule)dragged.Data,
                        weekscheduleid = ((weekschedule)dragged.Data).weekscheduleid,
                        advancedscheduleid = ((AdvancedScheduleVM)DataContext).CurrentItem.advancedscheduleid
                    };
                }
                if(insItem != null)
                {
                    il.Insert(newIndex, insItem);
                }
                // Rewrites weekorder from list position so stored order always matches what the
                // grid shows.
                for (short rrr = 0; rrr < il.Count; rrr++)
                {
                    ((advancedscheduleweek)il[rrr]).weekorder = rrr;
                }
            }       
            
            e.Handled = true;
        }
    }

    public class AdvancedScheduleVM : ItemVMBase<advancedschedule>
    {
        private ObservableCollection<advancedscheduleweek> _localAdvancedScheduleWeeks;

        /// <summary>
        /// Built once, on first access, from new objects that copy the four fields, so edits here
        /// do not touch the schedule's own week entities until Save.
        /// </summary>
        public ObservableCollection<advancedscheduleweek> LocalAdvancedScheduleWeeks => _localAdvancedScheduleWeeks ?? (_localAdvancedScheduleWeeks = new ObservableCollection<advancedscheduleweek>(CurrentItem.advancedscheduleweeks.Select(i => new advancedscheduleweek {
                                                                                                                                                                                                            advancedscheduleid = i.advancedscheduleid,
                                                                                                                                                                                                            weekscheduleid = i.weekscheduleid,
                                                                                                                                                                                                            weekschedule = i.weekschedule,
                                                                                                                                                                                                            weekorder = i.weekorder}
                                                                                                                                                                                                            )));

        /// <summary>
        /// Reads only week schedules already in the context's local cache, which the constructor
        /// fills by loading them.
        /// </summary>
        public IEnumerable<weekschedule> AllSchedules => dbctx.weekschedules.Local.OrderBy(ws => ws.name);

        private RelayCommand<advancedscheduleweek> _deleteCommand;
        public RelayCommand<advancedscheduleweek> DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand<advancedscheduleweek>(w =>
        {
            // Matches on schedule id, week schedule id and order. Single throws if there is no
            // match or more than one, so this relies on weekorder values being unique after
            // renumbering.
            LocalAdvancedScheduleWeeks.Remove(LocalAdvancedScheduleWeeks.Single(i => i.advancedscheduleid == w.advancedscheduleid && i.weekscheduleid == w.weekscheduleid && i.weekorder == w.weekorder));
        }));

        private RelayCommand<DataTemplate> _addWeekSchedules;
        public RelayCommand<DataTemplate> AddWeekSchedules => _addWeekSchedules ?? (_addWeekSchedules = new RelayCommand<DataTemplate>(d =>
        {
           addWeekSchedules(d);
        }));

        private void addWeekSchedules(DataTemplate d)
        {
            // chosenR is handed to the check list and read once the dialog closes; each entry is
            // cast to weekschedule.
            List<BaseModel> chosenR = new List<BaseModel>();
            ItemsAndCheckedControl ws = new ItemsAndCheckedControl
            {
                Items = new ItemsAndChecked<BaseModel>(AllSchedules, chosenR),
                ItemsTemplate = d,
                NullOrEmptyPlaceholder = "žádné týdenní rozvrhy"
            };

            StackPanel sp = new StackPanel
            {
                Margin = new Thickness(15)
            };

            sp.Children.Add(ws);
            sp.Children.Add(new OKAndCancel
            {
                CanOk = true
            });

            var w = new Window
            {
                Title = "Výběr směn",
                Content = sp,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current.MainWindow
            };

            // Only an OK result adds anything. Chosen schedules are appended at the end and then
            // the whole list is renumbered.
            if (w.ShowDialog() == true)
            {
                for (int rri = 0; rri < chosenR.Count; rri++)
                {
                    weekschedule r = (weekschedule)chosenR[rri];
                    LocalAdvancedScheduleWeeks.Add(new advancedscheduleweek
                    {
                        weekscheduleid = r.weekscheduleid,
                        weekschedule = r,
                        advancedscheduleid = this.CurrentItem.advancedscheduleid
                    });
                }
                for (short rrr = 0; rrr < LocalAdvancedScheduleWeeks.Count; rrr++)
                {
                    LocalAdvancedScheduleWeeks[rrr].weekorder = rrr;
                }
            }
        }

        public AdvancedScheduleVM()
        {
            // Fills the local cache that AllSchedules reads; without this the picker would show no
            // schedules.
            dbctx.weekschedules.Load();
        }

        public override string TabTitle => "Směnový plán: " + CurrentItem.name;

        protected override bool Save()
        {
            var weeks = LocalAdvancedScheduleWeeks;
            // The entity's weeks are replaced with new objects carrying only ids and an order
            // equal to list index. Edits made in LocalAdvancedScheduleWeeks are saved only through
            // this copy.
            CurrentItem.advancedscheduleweeks.Clear();
            for (short i = 0; i < weeks.Count; i++)
            {
                CurrentItem.advancedscheduleweeks.Add(new advancedscheduleweek
                {
                    advancedscheduleid = this.CurrentItem.advancedscheduleid,
                    weekscheduleid = weeks[i].weekscheduleid,
                    weekorder = i
                });
            }

            return base.Save();
        }
    }
}
