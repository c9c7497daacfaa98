/*
 * Lets an implementer expose a sequence of Type objects through one read-only property.
 */
using System;
using System.Collections.Generic;

namespace Csbehere.AddInInterfaces
{
    public interface IModuleOwner
    {
        IEnumerable<Type> Modules { get; }
    }
}
