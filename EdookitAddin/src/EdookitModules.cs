/*
 * Hands the host this add-in's module types by asking ModuleInfoAttribute to scan the executing
 * assembly, so modules defined here need no separate registration.
 */
using Lantavex.UI.Desktop;
using Csbehere.AddInInterfaces;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace EdookitAddin
{
    public class EdookitModules : IModuleOwner
    {
        public IEnumerable<Type> Modules
        {
            get
            {
                return ModuleInfoAttribute.GetModulesInAssembly(Assembly.GetExecutingAssembly());
            }
        }
    }
}
