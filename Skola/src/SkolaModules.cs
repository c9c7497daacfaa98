/*
 * Gives the host, through IModuleOwner, the module types that ModuleInfoAttribute finds in this
 * assembly; the lookup runs again on every read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Csbehere.AddInInterfaces;


namespace Skola
{
    public class SkolaModules : IModuleOwner
    {
        public IEnumerable<Type> Modules
        {
            get
            {
                return Lantavex.UI.Desktop.ModuleInfoAttribute.GetModulesInAssembly(Assembly.GetExecutingAssembly());
            }
        }
    }
}
