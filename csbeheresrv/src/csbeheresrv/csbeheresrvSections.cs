/*
 * Maps a configuration section that holds a list of endpoint elements onto typed properties. Each
 * endpoint has a name, a protocol, a port and an IP address as text, and each property reads and
 * writes its value through the base indexer.
 */
using System.Configuration;
using JalnoTro;

namespace csbeheresrv
{
  public class HWCommunicationSection : ConfigurationSection
  {
    [ConfigurationProperty("endPoints")]
    [ConfigurationCollection(typeof(EndPointCollection), AddItemName = "endPoint")]
    public EndPointCollection EndPoints
    {
      get { return (EndPointCollection)base["endPoints"]; }
      set { base["endPoints"] = value; }
    }
  }

  public class EndPointCollection : ConfigurationElementCollection
  {
    protected override ConfigurationElement CreateNewElement()
    {
      return new EndPointElement();
    }

    protected override object GetElementKey(ConfigurationElement element)
    {
      // The name is the key that identifies an endpoint within the collection, so each endpoint
      // needs a distinct name.
      return ((EndPointElement)element).Name;
    }

    /// <summary>
    /// Gives positional access, in the order the elements appear in the configuration.
    /// </summary>
    public EndPointElement this[int index]
    {
      get { return (EndPointElement)BaseGet(index); }
    }
  }

  public class EndPointElement : ConfigurationElement
  {
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)base["name"]; }
      set { base["name"] = value; }
    }

    [ConfigurationProperty("protocol", IsRequired = true)]
    public DeviceTechId Protocol
    {
      get { return (DeviceTechId)base["protocol"]; }
      set { base["protocol"] = value; }
    }

    /// <summary>
    /// Unlike name and protocol, port and ipaddress are not marked as required.
    /// </summary>
    [ConfigurationProperty("port")]
    public ushort Port
    {
      get { return (ushort)base["port"]; }
      set { base["port"] = value; }
    }

    [ConfigurationProperty("ipaddress")]
    public string ipaddress
    {
      get { return (string)base["ipaddress"]; }
      set { base["ipaddress"] = value; }
    }
  }

}
