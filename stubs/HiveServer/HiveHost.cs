// Stand-in for a Hive server host: a HiveServer1 and a HiveServer2 endpoint on loopback over one
// SQLite store, each connection served on its own thread.
using System;
using System.Collections.Generic;
using System.Threading;
using Thrift;
using Thrift.Server;
using Thrift.Transport;

namespace HiveStandIn
{
    public class HiveHost : IDisposable
    {
        private readonly HiveStore store;
        private readonly string user;
        private readonly string password;
        private readonly List<TThreadedServer> servers = new List<TThreadedServer>();

        /// <param name="database">SQLite database file, or ":memory:".</param>
        /// <param name="user">With a user, HiveServer2 asks for SASL PLAIN with this user and password.</param>
        public HiveHost(string database, string user, string password)
        {
            store = new HiveStore(database);
            this.user = user;
            this.password = password;
        }

        public bool UsesSasl
        {
            get { return !string.IsNullOrEmpty(user); }
        }

        /// <summary>Starts the HiveServer1 endpoint and returns its port (a free one for 0).</summary>
        public int StartHiveServer(int port)
        {
            return Start(port, new ProcessorFactory(() => new ThriftHive.Processor(new HiveServer1Handler(store))), new TTransportFactory());
        }

        /// <summary>Starts the HiveServer2 endpoint and returns its port (a free one for 0).</summary>
        public int StartHiveServer2(int port)
        {
            TTransportFactory transports = UsesSasl ? new SaslServerTransportFactory(user, password) : new TTransportFactory();
            return Start(port, new ProcessorFactory(() => new TCLIService.Processor(new HiveServer2Handler(store))), transports);
        }

        private int Start(int port, TProcessorFactory processors, TTransportFactory transports)
        {
            var socket = new TServerSocket(port);
            socket.Listen();
            var server = new TThreadedServer(processors, socket, transports);
            servers.Add(server);
            new Thread(server.Serve) { IsBackground = true }.Start();
            return socket.Port;
        }

        public void Dispose()
        {
            foreach (TThreadedServer server in servers)
                server.Stop();
            store.Dispose();
        }

        private class ProcessorFactory : TProcessorFactory
        {
            private readonly Func<TProcessor> create;

            public ProcessorFactory(Func<TProcessor> create)
            {
                this.create = create;
            }

            public TProcessor GetProcessor(TTransport trans)
            {
                return create();
            }
        }
    }
}
