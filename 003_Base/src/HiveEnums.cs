/// <summary>
/// Declares integer-backed enumerations for Hive metadata (locks, transactions, compactions, object
/// and principal kinds), for query plans (stage, node and operator kinds) and for the client
/// protocol (operation states and types, status codes, fetch orientations, column type ids,
/// protocol versions). Every member has an explicit value, so casting an integer to one of these
/// types depends on those numbers, and renumbering a member changes what a given integer means.
/// Enums numbered from 1 have no member for 0, which is the value that default(T) and an unset
/// field hold.
/// </summary>
internal enum AdjacencyType
{
    CONJUNCTIVE = 0,
    DISJUNCTIVE = 1
}

internal enum CompactionType
{
    MINOR = 1,
    MAJOR = 2
}

internal enum HiveObjectType
{
    GLOBAL = 1,
    DATABASE = 2,
    TABLE = 3,
    PARTITION = 4,
    COLUMN = 5
}

internal enum JobTrackerState
{
    INITIALIZING = 1,
    RUNNING = 2
}

internal enum LockLevel
{
    DB = 1,
    TABLE = 2,
    PARTITION = 3
}

internal enum LockState
{
    ACQUIRED = 1,
    WAITING = 2,
    ABORT = 3,
    NOT_ACQUIRED = 4
}

internal enum LockType
{
    SHARED_READ = 1,
    SHARED_WRITE = 2,
    EXCLUSIVE = 3
}

internal enum PartitionEventType
{
    LOAD_DONE = 1
}

internal enum PrincipalType
{
    USER = 1,
    ROLE = 2,
    GROUP = 3
}

internal enum ResourceType
{
    JAR = 1,
    FILE = 2,
    ARCHIVE = 3
}

internal enum StageType
{
    CONDITIONAL = 0,
    COPY = 1,
    DDL = 2,
    MAPRED = 3,
    EXPLAIN = 4,
    FETCH = 5,
    FUNC = 6,
    MAPREDLOCAL = 7,
    MOVE = 8,
    STATS = 9,
    DEPENDENCY_COLLECTION = 10,
    COLUMNSTATS = 11
}

internal enum TFetchOrientation
{
    FETCH_NEXT = 0,
    FETCH_PRIOR = 1,
    FETCH_RELATIVE = 2,
    FETCH_ABSOLUTE = 3,
    FETCH_FIRST = 4,
    FETCH_LAST = 5
}

/// <summary>
/// The values do not follow the lifecycle: PENDING_STATE is 7, after the end states, so a numeric
/// test such as state &gt; RUNNING_STATE does not mean the operation has finished.
/// </summary>
internal enum TOperationState
{
    INITIALIZED_STATE = 0,
    RUNNING_STATE = 1,
    FINISHED_STATE = 2,
    CANCELED_STATE = 3,
    CLOSED_STATE = 4,
    ERROR_STATE = 5,
    UKNOWN_STATE = 6,
    PENDING_STATE = 7
}

internal enum TOperationType
{
    EXECUTE_STATEMENT = 0,
    GET_TYPE_INFO = 1,
    GET_CATALOGS = 2,
    GET_SCHEMAS = 3,
    GET_TABLES = 4,
    GET_TABLE_TYPES = 5,
    GET_COLUMNS = 6,
    GET_FUNCTIONS = 7,
    UNKNOWN = 8
}

internal enum TProtocolVersion
{
    /// <summary>
    /// Each value is the version number minus one, so V1 is 0 and V7 is 6, and comparing values
    /// orders the versions.
    /// </summary>
    HIVE_CLI_SERVICE_PROTOCOL_V1 = 0,
    HIVE_CLI_SERVICE_PROTOCOL_V2 = 1,
    HIVE_CLI_SERVICE_PROTOCOL_V3 = 2,
    HIVE_CLI_SERVICE_PROTOCOL_V4 = 3,
    HIVE_CLI_SERVICE_PROTOCOL_V5 = 4,
    HIVE_CLI_SERVICE_PROTOCOL_V6 = 5,
    HIVE_CLI_SERVICE_PROTOCOL_V7 = 6
}

/// <summary>
/// SUCCESS_STATUS is 0, so an unset or default TStatusCode reads as success.
/// </summary>
internal enum TStatusCode
{
    SUCCESS_STATUS = 0,
    SUCCESS_WITH_INFO_STATUS = 1,
    STILL_EXECUTING_STATUS = 2,
    ERROR_STATUS = 3,
    INVALID_HANDLE_STATUS = 4
}

/// <summary>
/// The 20 ids run from 0 to 19 without gaps, so a value can index a 20-element table.
/// </summary>
internal enum TTypeId
{
    BOOLEAN_TYPE = 0,
    TINYINT_TYPE = 1,
    SMALLINT_TYPE = 2,
    INT_TYPE = 3,
    BIGINT_TYPE = 4,
    FLOAT_TYPE = 5,
    DOUBLE_TYPE = 6,
    STRING_TYPE = 7,
    TIMESTAMP_TYPE = 8,
    BINARY_TYPE = 9,
    ARRAY_TYPE = 10,
    MAP_TYPE = 11,
    STRUCT_TYPE = 12,
    UNION_TYPE = 13,
    USER_DEFINED_TYPE = 14,
    DECIMAL_TYPE = 15,
    NULL_TYPE = 16,
    DATE_TYPE = 17,
    VARCHAR_TYPE = 18,
    CHAR_TYPE = 19
}

internal enum TaskType
{
    MAP = 0,
    REDUCE = 1,
    OTHER = 2
}

internal enum TxnState
{
    COMMITTED = 1,
    ABORTED = 2,
    OPEN = 3
}

/// <summary>
/// DEAD is 0, so a default fb_status reads as DEAD.
/// </summary>
internal enum fb_status
{
    DEAD = 0,
    STARTING = 1,
    ALIVE = 2,
    STOPPING = 3,
    STOPPED = 4,
    WARNING = 5
}

// These names are also the dashboard's own (Base.Serialization.NodeType, Base.Filter.OperatorType, the designer's
// FunctionType): in the Hive client's namespace they do not hide those where both are in reach.
namespace Syncfusion.ThriftHive.Base
{
    internal enum FunctionType
    {
        JAVA = 1
    }

    internal enum NodeType
    {
        OPERATOR = 0,
        STAGE = 1
    }

    /// <summary>
    /// The values run from 0 to 20 without gaps across the 21 operators.
    /// </summary>
    internal enum OperatorType
    {
        JOIN = 0,
        MAPJOIN = 1,
        EXTRACT = 2,
        FILTER = 3,
        FORWARD = 4,
        GROUPBY = 5,
        LIMIT = 6,
        SCRIPT = 7,
        SELECT = 8,
        TABLESCAN = 9,
        FILESINK = 10,
        REDUCESINK = 11,
        UNION = 12,
        UDTF = 13,
        LATERALVIEWJOIN = 14,
        LATERALVIEWFORWARD = 15,
        HASHTABLESINK = 16,
        HASHTABLEDUMMY = 17,
        PTF = 18,
        MUX = 19,
        DEMUX = 20
    }
}
