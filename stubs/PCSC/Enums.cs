// Stand-in for PCSC: the scope, share mode and protocol values of the smart-card API.
using System;

namespace PCSC
{
    public enum SCardScope { User = 0, Terminal = 1, System = 2 }

    public enum SCardShareMode { Exclusive = 1, Shared = 2, Direct = 3 }

    [Flags]
    public enum SCardProtocol { Unset = 0, T0 = 1, T1 = 2, Raw = 4, T15 = 8, Any = T0 | T1 }
}
