using System;

namespace Lantavex.Base.Annotations
{
    /// <summary>
    /// Marks a method that raises PropertyChanged for the property named by its argument (for code analysis).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
