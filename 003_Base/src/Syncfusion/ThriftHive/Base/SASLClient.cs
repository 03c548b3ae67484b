/*
 * Wraps one PlainMechanism, copying its Name into Mechanism and forwarding each Process call to
 * it. Dispose drops that reference, so Process must come before Dispose or it throws
 * NullReferenceException.
 */
namespace Syncfusion.ThriftHive.Base
{
    internal class SASLClient
    {
        public SASLClient(
            string host,
            PlainMechanism mechanism
            )
        {
            Mechanism = mechanism.Name;
            selectedMechanism = mechanism;
        }

        public string Mechanism { get; private set; }

        public byte[] Process(byte[] challenge)
        {
            return selectedMechanism.Process(challenge);
        }

        public void Dispose()
        {
            selectedMechanism = null;
        }

        private PlainMechanism selectedMechanism;
     
    }
}
