using System.Collections.Generic;

namespace Lantavex.UI.Desktop
{
    /// <summary>
    /// A document view (or its view model) offering buttons for the shell's context bar.
    /// </summary>
    public interface IHasContextButtons
    {
        IEnumerable<ButtonData> ContextButtons { get; }
    }
}
