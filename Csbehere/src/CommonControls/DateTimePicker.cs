/*
 * Refines the toolkit picker's mouse selection. A one-character selection at the end collapses to
 * a caret after the text, and a selection spanning a space, colon or period collapses to a caret
 * at the first such separator.
 */
using System.Linq;
using System.Reflection;

namespace Csbehere.CommonControls
{
    class DateTimePicker : Xceed.Wpf.Toolkit.DateTimePicker
    {
    protected override void PerformMouseSelection() {
            base.PerformMouseSelection();
            if (base.TextBox.SelectionStart == base.TextBox.Text.Length-1 && base.TextBox.SelectionLength==1)
            {
                // The private flag is found by name through reflection and cleared during the
                // reselection so that no selection event is raised; it is then set back to true.
                var fireSelChanged = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Single(f => f.Name == "_fireSelectionChangedEvent");
                fireSelChanged.SetValue(this,false);
                base.TextBox.Select(base.TextBox.Text.Length,0);
                fireSelChanged.SetValue(this,true);
            }
            else
            {
                // Example: selecting "12:30" from index 5 puts the caret at 7.
                var zeroPos = base.TextBox.SelectedText.IndexOfAny(new[] {' ', ':', '.'});
                if (zeroPos >=0)
                {
                    var fireSelChanged = this.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Single(f => f.Name == "_fireSelectionChangedEvent");
                    fireSelChanged.SetValue(this, false);
                    base.TextBox.Select(base.TextBox.SelectionStart+zeroPos,0);
                    fireSelChanged.SetValue(this, true);
                }
            }
        }
    }
}
