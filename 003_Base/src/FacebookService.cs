using System.Collections.Generic;

/// <summary>
/// The base service that ThriftHive extends: the shared client state (protocols and sequence id)
/// and the processor's call map. Only the members ThriftHive uses are here.
/// </summary>
internal class FacebookService
{
  public interface Iface {
  }

  internal class Client {
    protected Thrift.Protocol.TProtocol iprot_;
    protected Thrift.Protocol.TProtocol oprot_;
    protected int seqid_;

    public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
    {
      iprot_ = iprot;
      oprot_ = oprot;
    }
  }

  internal class Processor {
    protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
    protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

    public Processor(Iface iface)
    {
    }
  }
}
