/*
 * Builds and manages the Thrift transport and client for one Hive endpoint, either a HiveServer or
 * a HiveServer2. The constructors choose the transport stack from the HiveServer value: a buffered
 * socket for HiveServer, a plain socket for HiveServer2, or a SASL transport carrying a user name
 * and password for a secured HiveServer2. Open connects the transport and, for HiveServer2, opens
 * a session whose handle each HqlCommand copies. Close ends that session and then the transport,
 * so Open has to run before any command that uses the session is created.
 */
using System;
using System.Net.Sockets;
using Thrift.Transport;
using Thrift.Protocol;

namespace Syncfusion.ThriftHive.Base
{
    public class HqlConnection
    {
        /// <summary>
        /// Each instance populates only the transport and client for its server kind, and the other
        /// pair stays null, which is why Open and Close test m_server before touching either.
        /// </summary>
        private TTransport m_transport = null;
        private TTransport m_hiveserver2Transport = null;
        internal global::ThriftHive.Client m_client;
        internal TCLIService.Client m_hiveserver2Client;
        internal HiveServer m_server;
        /// <summary>
        /// Set by Open on HiveServer2, then read by Close and by each HqlCommand constructor.
        /// </summary>
        internal TSessionHandle m_sessHandle;

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="server"></param>
        public HqlConnection(string host, int port, HiveServer server)
        {
            m_server = server;
            if (server == HiveServer.HiveServer)
            {
                TSocket transportsock = new TSocket(host, port);
                m_transport = new TBufferedTransport(transportsock);
                TBinaryProtocol protocol = new TBinaryProtocol(m_transport);
                m_client = new global::ThriftHive.Client(protocol);
            }
            else
            {
                m_hiveserver2Transport = new TSocket(host, port);
                TBinaryProtocol protocol = new TBinaryProtocol(m_hiveserver2Transport);
                m_hiveserver2Client = new TCLIService.Client(protocol);
            }
        }

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="server"></param>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public HqlConnection(string host, int port, HiveServer server, string userName, string password)
        {
            m_server = server;
            // Only HiveServer2 supports the secured constructor; for HiveServer it throws before
            // any transport is created.
            if (server == HiveServer.HiveServer2)
            {
                TSocket transportsock = new TSocket(host, port);
                m_hiveserver2Transport = new TSASLClientTransport(transportsock, userName, password);
                TBinaryProtocol protocol = new TBinaryProtocol(m_hiveserver2Transport);
                m_hiveserver2Client = new TCLIService.Client(protocol);
            }
            else
                throw new HqlConnectionException("Coult not create secured connection with HiveServer, Please remove user name and password arguments.");
        }

        /// <summary>
        /// Open method
        /// </summary>
        public void Open()
        {
            if (m_server == HiveServer.HiveServer)
            {
                try
                {
                    // Checking IsOpen first lets Open be called again on an already connected
                    // transport without reopening it.
                    if (!m_transport.IsOpen)
                        m_transport.Open();
                }
                catch (SocketException ex)
                {
                    // The SocketException is not kept as the inner exception; only its message is
                    // wrapped in a new Exception.
                    throw new HqlConnectionException("Could not open a connection to HiveServer. The server was not found or was not accessible", new Exception(ex.Message));
                }
            }
            else if (!m_hiveserver2Transport.IsOpen)
            {
                // A session is opened only when the transport was closed, so calling Open again on
                // an open HiveServer2 connection keeps the existing session handle.
                try
                {
                    m_hiveserver2Transport.Open();
                }
                catch (SocketException ex)
                {
                    throw new HqlConnectionException("Could not open a connection to HiveServer. The server was not found or was not accessible", new Exception(ex.Message));
                }
                try
                {
                    TOpenSessionReq openSessionReq = new TOpenSessionReq();
                    TOpenSessionResp openSessionRes = m_hiveserver2Client.OpenSession(openSessionReq);
                    m_sessHandle = openSessionRes.SessionHandle;
                }
                catch (Thrift.TApplicationException ex)
                {
                    // A server that lacks OpenSession is not a HiveServer2, so the message points
                    // the caller to HiveServer.
                    if (ex.Message == "Invalid method name: 'OpenSession'")
                        throw new HqlException("Could not execute the query in HiveServer2, try using HiveServer");
                }
            }
        }

        /// <summary>
        /// Close method
        /// </summary>
        public void Close()
        {
            if (m_server == HiveServer.HiveServer)
            {
                if (m_transport.IsOpen)
                    m_transport.Close();
            }
            else if (m_hiveserver2Transport.IsOpen)
            {
                // CloseSession is sent before the transport closes because the request travels
                // over that transport; it uses the handle stored by Open.
                TCloseSessionReq closeReq = new TCloseSessionReq();
                closeReq.SessionHandle = m_sessHandle;
                m_hiveserver2Client.CloseSession(closeReq);
                m_hiveserver2Transport.Close();
            }
        }
    }
}
