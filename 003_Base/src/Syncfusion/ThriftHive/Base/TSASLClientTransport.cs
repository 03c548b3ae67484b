using System;
using System.Text;
using Thrift.Transport;

namespace Syncfusion.ThriftHive.Base
{
    /// <summary>
    /// SASL PLAIN over a socket, as HiveServer2 expects when it checks a user and password. Open
    /// runs the handshake (START with the mechanism name, then the PLAIN response, answered by
    /// COMPLETE); afterwards every flushed write goes out as one frame with a 4-byte big-endian
    /// length, and reads take frames of the same form.
    /// </summary>
    internal class TSASLClientTransport : TTransport
    {
        private readonly TTransport m_transport;
        private readonly SASLClient m_saslClient;
        private readonly ByteArrayOutputStream m_writeBuffer = new ByteArrayOutputStream(1024);
        private byte[] m_readFrame = new byte[0];
        private int m_readPos;

        public TSASLClientTransport(TSocket transport, string userName, string password)
        {
            m_transport = transport;
            m_saslClient = new SASLClient(null, new PlainMechanism(userName, password));
        }

        public override bool IsOpen
        {
            get { return m_transport.IsOpen; }
        }

        /// <summary>
        /// A refused login (BAD or ERROR from the server) ends in an HqlConnectionException with the
        /// server's reason, after the socket is closed.
        /// </summary>
        public override void Open()
        {
            m_transport.Open();
            SendSaslMessage(SASLStatus.START, Encoding.UTF8.GetBytes(m_saslClient.Mechanism));
            SendSaslMessage(SASLStatus.OK, m_saslClient.Process(new byte[0]));
            SASLStatus status;
            byte[] payload;
            try
            {
                status = (SASLStatus)ReadByte();
                payload = ReadBytes(ReadLength());
            }
            catch (TTransportException ex)
            {
                m_transport.Close();
                throw new HqlConnectionException("Could not open a connection to HiveServer. The server closed the connection during authentication", ex);
            }
            if (status != SASLStatus.COMPLETE)
            {
                m_transport.Close();
                throw new HqlConnectionException("Could not open a connection to HiveServer. " + Encoding.UTF8.GetString(payload));
            }
        }

        public override void Close()
        {
            m_transport.Close();
        }

        public override int Read(byte[] buf, int off, int len)
        {
            if (m_readPos == m_readFrame.Length)
            {
                m_readFrame = ReadBytes(ReadLength());
                m_readPos = 0;
            }
            int count = Math.Min(len, m_readFrame.Length - m_readPos);
            Buffer.BlockCopy(m_readFrame, m_readPos, buf, off, count);
            m_readPos += count;
            return count;
        }

        public override void Write(byte[] buf, int off, int len)
        {
            m_writeBuffer.Write(buf, off, len);
        }

        public override void Flush()
        {
            byte[] frame = m_writeBuffer.GetBytes();
            m_writeBuffer.Reset();
            m_transport.Write(LengthBytes(frame.Length));
            m_transport.Write(frame);
            m_transport.Flush();
        }

        private void SendSaslMessage(SASLStatus status, byte[] payload)
        {
            m_transport.Write(new byte[] { (byte)status });
            m_transport.Write(LengthBytes(payload.Length));
            m_transport.Write(payload);
            m_transport.Flush();
        }

        private static byte[] LengthBytes(int length)
        {
            return new byte[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length };
        }

        private int ReadLength()
        {
            byte[] bytes = ReadBytes(4);
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }

        private byte ReadByte()
        {
            return ReadBytes(1)[0];
        }

        private byte[] ReadBytes(int count)
        {
            byte[] bytes = new byte[count];
            m_transport.ReadAll(bytes, 0, count);
            return bytes;
        }
    }
}
