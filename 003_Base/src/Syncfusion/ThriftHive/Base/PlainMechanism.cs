/*
 * Builds the single reply for the PLAIN mechanism from stored credentials and ignores the
 * challenge passed to Process.
 */
using System.Collections.Generic;
using System.Text;
namespace Syncfusion.ThriftHive.Base
{
    internal class PlainMechanism
    {
        protected string m_userName;
        protected string m_password;

        public PlainMechanism(string userName, string password)
        {
            m_userName = userName;
            m_password = password;
        }

        public string Name
        {
            get { return "PLAIN"; }
        }

        private byte m_sign;
        public byte[] Process(byte[] challenge)
        {
            // The reply is m_sign, the UTF-8 user name, m_sign again, then the UTF-8 password, so
            // user ab with password c gives 5 bytes.
            List<byte> msg = new List<byte> { m_sign };
            msg.AddRange(Encoding.UTF8.GetBytes(m_userName));
            msg.Add(m_sign);
            msg.AddRange(Encoding.UTF8.GetBytes(m_password));
            return msg.ToArray();
        }
    }
}
