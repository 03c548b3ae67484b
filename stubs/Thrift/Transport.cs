// Stand-in for the Thrift.Transport namespace of the old synchronous Apache Thrift C# runtime:
// the transport base class, a TCP socket, a buffering wrapper and a listening server socket.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Thrift.Transport
{
    /// <summary>
    /// The library's TTransportException also carries an ExceptionType, such as NotOpen or
    /// EndOfFile; this stub keeps only the message.
    /// </summary>
    public class TTransportException : TException
    {
        public TTransportException(string message) : base(message)
        {
        }
    }

    public abstract class TTransport : IDisposable
    {
        public abstract bool IsOpen { get; }
        public abstract void Open();
        public abstract void Close();
        public abstract int Read(byte[] buf, int off, int len);
        public abstract void Write(byte[] buf, int off, int len);

        public virtual void Flush()
        {
        }

        public void Write(byte[] buf)
        {
            Write(buf, 0, buf.Length);
        }

        /// <summary>
        /// Reads exactly len bytes; a peer that closes first ends in a TTransportException.
        /// </summary>
        public int ReadAll(byte[] buf, int off, int len)
        {
            int got = 0;
            while (got < len)
            {
                int ret = Read(buf, off + got, len - got);
                if (ret <= 0)
                    throw new TTransportException("Cannot read, remote side has closed");
                got += ret;
            }
            return got;
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// A TCP connection: opened by the client from a host and port, or handed in by a server socket.
    /// </summary>
    public class TSocket : TTransport
    {
        private readonly string host;
        private readonly int port;
        private TcpClient client;
        private NetworkStream stream;

        public TSocket(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public TSocket(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public override bool IsOpen
        {
            get { return client != null && client.Connected; }
        }

        /// <summary>
        /// A refused or unreachable host surfaces as the SocketException of the connect.
        /// </summary>
        public override void Open()
        {
            if (IsOpen)
                throw new TTransportException("Socket already connected");
            client = new TcpClient();
            try
            {
                client.Connect(host, port);
            }
            catch (SocketException)
            {
                client.Close();
                client = null;
                throw;
            }
            stream = client.GetStream();
        }

        public override void Close()
        {
            if (client != null)
            {
                client.Close();
                client = null;
                stream = null;
            }
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (stream == null)
                throw new TTransportException("Socket is not open");
            try
            {
                return stream.Read(buf, off, len);
            }
            catch (IOException)
            {
                // In this stub a failing read gives 0, which ReadAll turns into a
                // TTransportException, while the library's socket lets the IOException through.
                return 0;
            }
        }

        public override void Write(byte[] buf, int off, int len)
        {
            if (stream == null)
                throw new TTransportException("Socket is not open");
            stream.Write(buf, off, len);
        }

        public override void Flush()
        {
            if (stream != null)
                stream.Flush();
        }
    }

    /// <summary>
    /// Gathers writes until Flush and reads ahead through a buffer.
    /// </summary>
    public class TBufferedTransport : TTransport
    {
        private readonly TTransport transport;
        private readonly MemoryStream writeBuffer = new MemoryStream();
        private readonly byte[] readBuffer;
        private int readPos;
        private int readEnd;

        public TBufferedTransport(TTransport transport) : this(transport, 1024)
        {
        }

        public TBufferedTransport(TTransport transport, int bufSize)
        {
            this.transport = transport;
            readBuffer = new byte[bufSize];
        }

        public override bool IsOpen
        {
            get { return transport.IsOpen; }
        }

        public override void Open()
        {
            transport.Open();
        }

        public override void Close()
        {
            transport.Close();
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (readPos == readEnd)
            {
                readPos = 0;
                readEnd = transport.Read(readBuffer, 0, readBuffer.Length);
                if (readEnd <= 0)
                {
                    readEnd = 0;
                    return 0;
                }
            }
            int count = Math.Min(len, readEnd - readPos);
            Buffer.BlockCopy(readBuffer, readPos, buf, off, count);
            readPos += count;
            return count;
        }

        public override void Write(byte[] buf, int off, int len)
        {
            writeBuffer.Write(buf, off, len);
        }

        public override void Flush()
        {
            if (writeBuffer.Length > 0)
            {
                transport.Write(writeBuffer.GetBuffer(), 0, (int)writeBuffer.Length);
                writeBuffer.SetLength(0);
            }
            transport.Flush();
        }
    }

    /// <summary>
    /// Wraps each accepted connection in another transport, such as a SASL layer.
    /// </summary>
    public class TTransportFactory
    {
        public virtual TTransport GetTransport(TTransport trans)
        {
            return trans;
        }
    }

    public abstract class TServerTransport
    {
        public abstract void Listen();
        public abstract TTransport Accept();
        public abstract void Close();
    }

    /// <summary>
    /// Listens on a loopback port; port 0 takes a free one, read back from Port after Listen.
    /// </summary>
    public class TServerSocket : TServerTransport
    {
        private readonly TcpListener listener;

        public TServerSocket(int port)
        {
            // This stub binds to loopback only, where the library's TServerSocket listens on every
            // address.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public override void Listen()
        {
            listener.Start();
        }

        public override TTransport Accept()
        {
            try
            {
                return new TSocket(listener.AcceptTcpClient());
            }
            catch (SocketException ex)
            {
                throw new TTransportException(ex.Message);
            }
            catch (ObjectDisposedException ex)
            {
                throw new TTransportException(ex.Message);
            }
        }

        public override void Close()
        {
            listener.Stop();
        }
    }
}
