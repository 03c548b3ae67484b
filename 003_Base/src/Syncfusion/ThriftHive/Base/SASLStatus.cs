/*
 * Numbers the negotiation states from 1 to 5, leaving the default value zero without a name.
 */
namespace Syncfusion.ThriftHive.Base
{
    internal enum SASLStatus
    {
        START = 1,
        OK = 2,
        BAD = 3,
        ERROR = 4,
        COMPLETE = 5
    }
}
