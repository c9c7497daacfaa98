using System;

namespace Lantavex.UI.Desktop
{
    public static class ModuleCaptionHelper
    {
        /// <summary>
        /// The caption of a module view, or the type name when it carries no module attribute.
        /// </summary>
        public static string GetModuleCaption(Type view) => ModuleInfoAttribute.Of(view)?.TabTitle ?? view.Name;
    }
}
