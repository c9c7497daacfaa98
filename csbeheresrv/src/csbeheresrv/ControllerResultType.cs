/*
 * Outcome of a controller operation, where Unknown is the zero default.
 */
using System.Net.Sockets;
using Csbehere.commoncs;
using Csbehere.Arduino;
using JalnoTro;
using MilaLio.Utils;

namespace csbeheresrv
{
    enum ControllerResultType
    {
        Unknown = 0,
        Succeeded = 1,
        Failed = 2,
    }
}
