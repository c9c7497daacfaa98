/*
 * Text column that restricts edits to integers between MinValue and MaxValue. Typed input and
 * pastes that do not convert to an Int32 are rejected before they reach the editing TextBox. Any
 * text that still ends up out of range or unparseable is replaced with a bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csbehere.CommonControls
{
    public class DataGridNumericColumn : DataGridTextColumn
    {
        public static readonly DependencyProperty MaxValueProperty =
              DependencyProperty.Register("MaxValue", typeof(Int32), typeof(DataGridNumericColumn), new PropertyMetadata(Int32.MaxValue));

        public Int32 MaxValue
        {
            get { return (int)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        public static readonly DependencyProperty MinValueProperty =
              DependencyProperty.Register("MinValue", typeof(Int32), typeof(DataGridNumericColumn),new PropertyMetadata(0));

        public Int32 MinValue
        {
            get { return (int)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            (editingElement as TextBox).PreviewTextInput += new TextCompositionEventHandler(OnPreviewTextInput);
            DataObject.AddPastingHandler(editingElement as TextBox, OnPaste);
            (editingElement as TextBox).TextChanged += TB_TextChanged;
            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        private void TB_TextChanged(object sender, TextChangedEventArgs e)
        {
            int result;
            // Example with the defaults 0 and Int32.MaxValue: clearing the box writes "0", and a
            // value past Int32.MaxValue fails to parse and also becomes "0". The rewritten text is
            // in range, so the nested TextChanged stops there.
            if(Int32.TryParse(((TextBox)sender).Text, out result))
            {
                if (result > this.MaxValue)
                {
                    ((TextBox)sender).Text = MaxValue.ToString();
                }
                else if (result < this.MinValue)
                {
                    ((TextBox)sender).Text = MinValue.ToString();
                }
            }
            else
            {
                ((TextBox)sender).Text = MinValue.ToString();
            }
       }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            try
            {
                // Non-numeric clipboard text cancels the whole paste, so "12a" inserts nothing.
                Convert.ToInt32(e.SourceDataObject.GetData(DataFormats.Text));
            }
            catch
            {
                e.CancelCommand();
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Each typed chunk must convert on its own, so a lone minus sign or decimal point
                // is discarded.
                Convert.ToInt32(e.Text);
            }
            catch
            {
                e.Handled = true;
            }
        }
    }
}
