// Stand-in for Thrift.Server of the old synchronous Apache Thrift C# runtime: a server that
// serves each accepted connection on its own thread with the binary protocol.
using System;
using System.Threading;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Server
{
    /// <summary>
    /// Unlike the library's TThreadedServer, this class derives from no TServer base class.
    /// </summary>
    public class TThreadedServer
    {
        private readonly TProcessorFactory processorFactory;
        private readonly TServerTransport serverTransport;
        private readonly TTransportFactory transportFactory;
        private volatile bool stop;

        public TThreadedServer(TProcessorFactory processorFactory, TServerTransport serverTransport, TTransportFactory transportFactory)
        {
            this.processorFactory = processorFactory;
            this.serverTransport = serverTransport;
            this.transportFactory = transportFactory;
        }

        /// <summary>
        /// Accepts connections until Stop; blocks the calling thread.
        /// </summary>
        public void Serve()
        {
            serverTransport.Listen();
            while (!stop)
            {
                TTransport client;
                try
                {
                    client = serverTransport.Accept();
                }
                catch (TTransportException)
                {
                    if (stop)
                        break;
                    continue;
                }
                Thread thread = new Thread(() => ServeClient(client));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private void ServeClient(TTransport client)
        {
            TTransport transport = null;
            try
            {
                transport = transportFactory.GetTransport(client);
                TProcessor processor = processorFactory.GetProcessor(transport);
                // The protocol is always binary here, where the library's server takes input and
                // output protocol factories.
                TProtocol prot = new TBinaryProtocol(transport);
                while (!stop && processor.Process(prot, prot))
                {
                }
            }
            catch (TTransportException)
            {
                // The client went away.
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Connection ended: " + ex.Message);
            }
            finally
            {
                (transport ?? client).Close();
            }
        }

        public void Stop()
        {
            stop = true;
            serverTransport.Close();
        }
    }
}
