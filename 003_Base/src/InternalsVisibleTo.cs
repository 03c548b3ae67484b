// The Hive server stand-in (stubs/HiveServer) serves the ThriftHive and TCLIService processors and
// messages of this assembly.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("HiveServer")]
