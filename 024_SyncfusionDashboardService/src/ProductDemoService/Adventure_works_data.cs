/*
 * XmlSerializer maps a dashboard definition document onto these classes. Dashboard is the root; it
 * holds the name, state, data source type and description elements, plus a DashboardProperties
 * element with DataContext and ConnectToCube children. Element names carry no namespace, while
 * every attribute is qualified with the designer namespace URI. Input must match both forms, or
 * the value is skipped and the property stays null. All values stay strings and are not parsed or
 * checked here.
 */
using System.Xml.Serialization;

namespace ProductDemoService
{
    /// <summary>
    /// Holds the adapter, assembly, class and connection property values, all read from attributes
    /// of the DataContext element.
    /// </summary>
    [XmlRoot(ElementName = "DataContext", Namespace = "")]
    public class DataContext
    {
        /// <summary>
        /// Attribute binding compares namespace and name, so an unprefixed MDOlapAdapterName
        /// attribute in the XML would not fill this property.
        /// </summary>
        [XmlAttribute(AttributeName = "MDOlapAdapterName", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string MDOlapAdapterName { get; set; }
        [XmlAttribute(AttributeName = "AssemblyName", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string AssemblyName { get; set; }
        [XmlAttribute(AttributeName = "ClassName", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string ClassName { get; set; }
        [XmlAttribute(AttributeName = "MOlapConnectionProperties", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string MOlapConnectionProperties { get; set; }
    }

    /// <summary>
    /// Holds the source name, cube name and adapter, taken from attributes of the ConnectToCube
    /// element.
    /// </summary>
    [XmlRoot(ElementName = "ConnectToCube", Namespace = "")]
    public class ConnectToCube
    {
        [XmlAttribute(AttributeName = "FromName", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string FromName { get; set; }
        [XmlAttribute(AttributeName = "CubeName", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string CubeName { get; set; }
        [XmlAttribute(AttributeName = "FromAdapter", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string FromAdapter { get; set; }
    }

    /// <summary>
    /// If either child element is absent from the XML, its property is left null, so readers must
    /// check before reading its attributes.
    /// </summary>
    [XmlRoot(ElementName = "DashboardProperties", Namespace = "")]
    public class DashboardProperties
    {
        [XmlElement(ElementName = "DataContext", Namespace = "")]
        public DataContext DataContext { get; set; }
        [XmlElement(ElementName = "ConnectToCube", Namespace = "")]
        public ConnectToCube ConnectToCube { get; set; }
    }

    [XmlRoot(ElementName = "Dashboard", Namespace = "")]
    public class Dashboard
    {
        [XmlElement(ElementName = "DashboardName", Namespace = "")]
        public string DashboardName { get; set; }
        [XmlElement(ElementName = "DashboardState", Namespace = "")]
        public string DashboardState { get; set; }
        /// <summary>
        /// Both state properties receive the element text unchanged and are never interpreted here.
        /// </summary>
        [XmlElement(ElementName = "DataBaseSelectedState", Namespace = "")]
        public string DataBaseSelectedState { get; set; }
        [XmlElement(ElementName = "DataSourceType", Namespace = "")]
        public string DataSourceType { get; set; }
        [XmlElement(ElementName = "DashboardDescription", Namespace = "")]
        public string DashboardDescription { get; set; }
        [XmlElement(ElementName = "DashboardProperties", Namespace = "")]
        public DashboardProperties DashboardProperties { get; set; }
        /// <summary>
        /// ToolName and the version and path attributes below are kept as plain strings, so a value
        /// such as "1.0" is not compared or checked.
        /// </summary>
        [XmlAttribute(AttributeName = "ToolName", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string ToolName { get; set; }
        [XmlAttribute(AttributeName = "ApplicationVersion", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string ApplicationVersion { get; set; }
        [XmlAttribute(AttributeName = "SchemaVersion", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string SchemaVersion { get; set; }
        [XmlAttribute(AttributeName = "BaseLinePath", Namespace = "http://Schemas.microsoft.com/DataWarehouse/Designer/1.0")]
        public string BaseLinePath { get; set; }
        /// <summary>
        /// XmlNamespaceDeclarations collects the xmlns prefix declarations found while reading and
        /// writes them back out on serialization. This keeps the designer namespace prefix the same
        /// when a document is round-tripped.
        /// </summary>
        [XmlNamespaceDeclarations]
        public XmlSerializerNamespaces xmlns { get; set; }
    }

}
