using System.Collections.Generic;
using System.Net;
using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Linq;
using JalnoTro;

namespace csbeheresrv
{
 // TCP listener čekající na připojení všech ELVIs zařízení
 internal class ELVIsListener
  {
    private readonly TcpListener tcpListener;
    private readonly IList<ELVIsClient> clients = new List<ELVIsClient>();

    public ELVIsListener(int port)
    {
      // naslouchání na všech adresách
      this.tcpListener = new TcpListener(IPAddress.Any, port);
      this.tcpListener.Start();
      Task.Factory.StartNew(this.ListenLoop);
    }

    // uvolnění všech připojených klientů
    public void Dispose()
    {
      // Disposes the clients but leaves the listener running.
      ELVIsClient[] snapshot;
      lock (this.clients)
        snapshot = this.clients.ToArray();
      foreach (var client in snapshot)
        client.Dispose();
    }

    // čekání na další spojení
    private async void ListenLoop()
    {
      for (; ;)
      {
        var socket = await this.tcpListener.AcceptSocketAsync();
        if (socket == null)
          break;
        ELVIsClient client;
        try
        {
          client = new ELVIsClient(socket, ClientDisconnected);
        }
        catch (Exception)
        {
          continue;
        }

        lock (this.clients)
          this.clients.Add(client);
        // Awaiting the task only waits for Do to start, because Do is async void, so accepting
        // continues.
        await Task.Factory.StartNew(client.Do);
      }
    }
    
    // pokud se klient odpojil, uklidit ho
    private void ClientDisconnected(ELVIsClient client)
    {
      if (client == null)
        return;
      client.Dispose();
      // Called from a client's polling thread, concurrently with the accept loop.
      lock (this.clients)
        this.clients.Remove(client);
    }
  }
}
