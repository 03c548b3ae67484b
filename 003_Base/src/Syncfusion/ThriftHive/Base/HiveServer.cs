namespace Syncfusion.ThriftHive.Base
{
    /// <summary>
    /// HiveServer2 is declared first, so default(HiveServer) is HiveServer2 with value zero.
    /// </summary>
    public enum HiveServer
    {
        HiveServer2,
        HiveServer
    }
}
