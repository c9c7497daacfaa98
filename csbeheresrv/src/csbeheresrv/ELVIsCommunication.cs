using System.Net.Sockets;
using JalnoTro;

namespace csbeheresrv
{
  // třída přebírající starost o komunikaci s ELVIs zařízeními
  internal class ELVIsCommunication
  {
    // naslouchání na portu pro všechna ELVIs zařízení
    public ELVIsCommunication(ushort port)
    {
      // The listener starts its own loop in the constructor, so the local reference does not need
      // to be kept.
      var lis = new ELVIsListener(port);

    }
  }
}
