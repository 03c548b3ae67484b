// Stand-in for HiveServer2's SASL PLAIN server side: checks the client's user and password from
// the settings during the handshake, then carries the connection's data in length-prefixed frames.
using System;
using System.IO;
using System.Text;
using Thrift.Transport;

namespace HiveStandIn
{
    internal class SaslServerTransportFactory : TTransportFactory
    {
        private const byte START = 1, OK = 2, BAD = 3, ERROR = 4, COMPLETE = 5;
        private readonly string user;
        private readonly string password;

        public SaslServerTransportFactory(string user, string password)
        {
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// Runs the handshake; a wrong login or another mechanism is answered with BAD and the
        /// connection ends.
        /// </summary>
        public override TTransport GetTransport(TTransport trans)
        {
            byte[] mechanism = ReadMessage(trans, START);
            byte[] response = ReadMessage(trans, OK, COMPLETE);
            // PLAIN: authorization id, user and password separated by NUL bytes.
            string[] parts = Encoding.UTF8.GetString(response).Split('\0');
            if (Encoding.UTF8.GetString(mechanism) != "PLAIN")
                Fail(trans, ERROR, "Unsupported mechanism type " + Encoding.UTF8.GetString(mechanism));
            // The user and password are compared with the one pair from the settings, whereas
            // HiveServer2 hands them to its configured authentication provider.
            if (parts.Length != 3 || parts[1] != user || parts[2] != password)
                Fail(trans, BAD, "Error validating the login");
            SendMessage(trans, COMPLETE, new byte[0]);
            return new FramedTransport(trans);
        }

        private static byte[] ReadMessage(TTransport trans, params byte[] expected)
        {
            byte[] header = new byte[5];
            trans.ReadAll(header, 0, 5);
            if (Array.IndexOf(expected, header[0]) < 0)
                Fail(trans, ERROR, "Expected SASL status " + expected[0] + " but got " + header[0]);
            byte[] payload = new byte[ReadLength(header, 1)];
            trans.ReadAll(payload, 0, payload.Length);
            return payload;
        }

        private static void Fail(TTransport trans, byte status, string message)
        {
            SendMessage(trans, status, Encoding.UTF8.GetBytes(message));
            throw new TTransportException("SASL handshake refused: " + message);
        }

        private static void SendMessage(TTransport trans, byte status, byte[] payload)
        {
            trans.Write(new[] { status });
            trans.Write(LengthBytes(payload.Length));
            trans.Write(payload);
            trans.Flush();
        }

        internal static byte[] LengthBytes(int length)
        {
            return new[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length };
        }

        internal static int ReadLength(byte[] bytes, int offset)
        {
            return (bytes[offset] << 24) | (bytes[offset + 1] << 16) | (bytes[offset + 2] << 8) | bytes[offset + 3];
        }

        /// <summary>
        /// The data phase: each flush sends one frame, each read takes from the current frame.
        /// </summary>
        private class FramedTransport : TTransport
        {
            private readonly TTransport trans;
            private readonly MemoryStream writeBuffer = new MemoryStream();
            private byte[] frame = new byte[0];
            private int position;

            public FramedTransport(TTransport trans)
            {
                this.trans = trans;
            }

            public override bool IsOpen => trans.IsOpen;

            public override void Open() => trans.Open();

            public override void Close() => trans.Close();

            public override int Read(byte[] buf, int off, int len)
            {
                if (position == frame.Length)
                {
                    byte[] header = new byte[4];
                    trans.ReadAll(header, 0, 4);
                    frame = new byte[ReadLength(header, 0)];
                    trans.ReadAll(frame, 0, frame.Length);
                    position = 0;
                }
                int count = Math.Min(len, frame.Length - position);
                Buffer.BlockCopy(frame, position, buf, off, count);
                position += count;
                return count;
            }

            public override void Write(byte[] buf, int off, int len) => writeBuffer.Write(buf, off, len);

            public override void Flush()
            {
                trans.Write(LengthBytes((int)writeBuffer.Length));
                trans.Write(writeBuffer.ToArray());
                writeBuffer.SetLength(0);
                trans.Flush();
            }
        }
    }
}
