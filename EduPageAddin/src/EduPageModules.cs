/*
 * Exposes, as an IModuleOwner, the module types that ModuleInfoAttribute finds in this add-in's
 * own assembly, computed anew on each read.
 */
using Csbehere.AddInInterfaces;
using Csbehere.Modules;
using Lantavex.UI.Desktop;
using System;
using System.Reflection;
using System.Collections.Generic;

namespace EduPageAddin
{
	public class EduPageModules : IModuleOwner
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
