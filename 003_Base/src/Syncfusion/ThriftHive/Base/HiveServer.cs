namespace Syncfusion.ThriftHive.Base
{
    /// <summary>
    /// HiveServer2 is declared first, so default(HiveServer) is HiveServer2 with value zero. The
    /// other names are the spellings callers use for the same two server generations.
    /// </summary>
    public enum HiveServer
    {
        HiveServer2,
        HiveServer,
        HiveServer1 = HiveServer,
        Hive = HiveServer,
        Hive2 = HiveServer2,
        Hiveserver2 = HiveServer2,
        NexusOne = HiveServer2
    }
}
