/*
 * Lets the user edit which items of one list appear in another. A button opens a modal picker
 * window built from OutterSet and the current InnerSet contents. On OK, InnerSet is rebuilt in
 * place. ItemTemplate is passed through to the picker so items render the same way. Both lists
 * must be set before the button is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalnoTro;
using Csbehere.Properties;
using Csbehere.Utils;

namespace Csbehere.CommonControls
{
    public partial class ContainsControl : INotifyPropertyChanged
    {
        public ContainsControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ContainsControl), new PropertyMetadata(null));

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }


        /// <summary>
        /// Full set of candidates shown in the picker; only its BaseModel elements are offered.
        /// </summary>
        public static readonly DependencyProperty OutterSetProperty =
            DependencyProperty.Register("OutterSet", typeof(IList), typeof(ContainsControl), new PropertyMetadata(null));

        public IList OutterSet {
            get { return (IList)GetValue(OutterSetProperty); }
            set { SetValue(OutterSetProperty, value); }
        }

        /// <summary>
        /// Current selection, changed in place by Clear and Add rather than replaced, so the bound
        /// list must be writable.
        /// </summary>
        public static readonly DependencyProperty InnerSetProperty =
            DependencyProperty.Register("InnerSet", typeof(IList), typeof(ContainsControl), new PropertyMetadata(null));
        public IList InnerSet {
            get { return (IList)GetValue(InnerSetProperty); }
            set { SetValue(InnerSetProperty, value); }
        }



       
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The items are copied to a separate list before the dialog opens, so the later Clear
            // cannot empty the list being read from; elements that are not BaseModel are dropped.
            var oldIdst = InnerSet.OfType<BaseModel>().ToList();
            var newWin = new Window {
                Title = Labels.VyberAktivity,
                Content = new StackPanel {
                    Margin = new Thickness(15), 
                    Children = {
                        new ItemsAndCheckedControl {
                            // InnerSet is refilled from this same list object, so whatever it
                            // holds when the dialog closes becomes the new selection.
                            Items = new ItemsAndChecked<BaseModel>(OutterSet.OfType<BaseModel>(), oldIdst),
                            ItemsTemplate = ItemTemplate
                        }, 
                        new OKAndCancel {
                            CanOk = true
                        }
                    }
                },                
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Window.GetWindow(this)
            };

            // A null dialog result counts as cancelled, which leaves InnerSet untouched.
            var changed = newWin.ShowDialog() ?? false;

            if (changed)
            {
                InnerSet.Clear();
                oldIdst.ForEach(i => InnerSet.Add(i));
            }
        }
    }


}
