/*
 * Markup extension that looks up ResourceKey in the running application's resources at XAML load,
 * yielding null when nothing matches.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Csbehere.Styles
{
    public class ResourceAlias : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider)
        { return Application.Current.TryFindResource(ResourceKey); }
        public object ResourceKey { get; set; }
    }
}
