/*
 * Template column whose cells use an application-level TextAndJump template. It exposes a jump
 * command and a parameter path as bindable properties, which the class itself never reads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataGridExtensions;

namespace Csbehere.CommonControls
{
    public class DataGridJumpColumn : DataGridTemplateColumn
    {
        public DataGridJumpColumn()
        {
            // FindResource throws when the key is absent, so the resource must be loaded before
            // any column is created.
            CellTemplate = (DataTemplate)Application.Current.FindResource("TextAndJumpTemplate");
        }
        public static readonly DependencyProperty JumpCommandProperty =
            DependencyProperty.Register("JumpCommand", typeof(ICommand), typeof(DataGridJumpColumn), new PropertyMetadata(null));

        public ICommand JumpCommand
        {
            get { return (ICommand)GetValue(JumpCommandProperty); }
            set { SetValue(JumpCommandProperty, value); }
        }

        public static readonly DependencyProperty JumpCommandParameterPathProperty =
            DependencyProperty.Register("JumpCommandParameterPath", typeof(object), typeof(DataGridJumpColumn), new PropertyMetadata(string.Empty));

        public object JumpCommandParameterPath
        {
            get { return GetValue(JumpCommandParameterPathProperty); }
            set { SetValue(JumpCommandParameterPathProperty, value); }
        }

    }

    public static class DataGridFilter_JumpColumn
    {
        /// <summary>
        /// Resource key pairing the filter type with this column type, under which a filter
        /// template for jump columns can be found.
        /// </summary>
        public static readonly ResourceKey TemplateColumnFilterTemplateKey =
            new ComponentResourceKey(typeof(DataGridFilter), typeof(DataGridJumpColumn));
    }
}
