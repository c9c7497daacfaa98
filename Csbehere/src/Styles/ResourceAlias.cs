/*
 * Markup extension that looks ResourceKey up in the current application's resources when the
 * markup is loaded, giving null if it is not found.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Csbehere.Styles
{
    public class ResourceAlias : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Application.Current.TryFindResource(ResourceKey);
        }

        public object ResourceKey { get; set; }
    }
}
