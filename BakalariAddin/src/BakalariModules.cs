/*
 * Gives the host every type in this assembly that the module attribute lookup returns.
 */
using Lantavex.UI.Desktop;
using Csbehere.AddInInterfaces;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BakalariAddin
{
	public class BakalariModules : IModuleOwner
	{
		public IEnumerable<Type> Modules => ModuleInfoAttribute.GetModulesInAssembly(Assembly.GetExecutingAssembly());
	}
}
