/*
 * Wraps a handful of report server SOAP operations so callers can use plain method calls. Each
 * method passes its operation name and its arguments, in parameter order, to the inherited Invoke.
 * Invoke returns an array whose element 0 is the result and whose later elements are the out
 * values, in declaration order. The attributes make the exchange document/literal and wrapped, in
 * the service namespace. The data classes below are what XmlSerializer writes and reads for those
 * messages. The class sets no Url, so a caller has to assign one before the first call.
 */
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// The project's SOAP client of the report server's ReportService2010 endpoint, with the operations the installer uses.
namespace ReportService2010
{
    /// <summary>
    /// Listing the shared base type in XmlInclude lets the serializer built for this client handle
    /// the data-source element types derived from it.
    /// </summary>
    [WebServiceBinding(Name = "ReportingService2010Soap", Namespace = ReportingService2010.Ns)]
    [XmlInclude(typeof(DataSourceDefinitionOrReference))]
    public class ReportingService2010 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used both as the XML namespace of every message and type and as the prefix of every
        /// SOAPAction.
        /// </summary>
        internal const string Ns = "http://schemas.microsoft.com/sqlserver/reporting/2010/03/01/ReportServer";
        /// <summary>
        /// SOAPAction is the namespace, a slash, then the operation name, so ListChildren is sent
        /// as Ns + "/ListChildren".
        /// </summary>
        const string Action = Ns + "/";

        /// <summary>
        /// With the wrapped style, the request element carries the operation name and each child
        /// element carries a parameter name. That is why the parameters keep the service's
        /// capitalised names, and renaming one changes the message sent.
        /// </summary>
        [SoapDocumentMethod(Action + "ListChildren", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlArray("CatalogItems")]
        public CatalogItem[] ListChildren(string ItemPath, bool Recursive)
        {
            // The array order must match the method's parameter order, because the serializer maps
            // the values to elements by position.
            return (CatalogItem[])Invoke("ListChildren", new object[] { ItemPath, Recursive })[0];
        }

        [SoapDocumentMethod(Action + "GetItemType", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("Type")]
        public string GetItemType(string ItemPath)
        {
            // The reply's Type element comes back as a plain string, not as an enum.
            return (string)Invoke("GetItemType", new object[] { ItemPath })[0];
        }

        [SoapDocumentMethod(Action + "CreateFolder", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("ItemInfo")]
        public CatalogItem CreateFolder(string Folder, string Parent, Property[] Properties)
        {
            // Element 0 is the ItemInfo element of the reply, which holds the created folder.
            return (CatalogItem)Invoke("CreateFolder", new object[] { Folder, Parent, Properties })[0];
        }

        [SoapDocumentMethod(Action + "CreateDataSource", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("ItemInfo")]
        public CatalogItem CreateDataSource(string DataSource, string Parent, bool Overwrite, DataSourceDefinition Definition, Property[] Properties)
        {
            // Overwrite goes to the server unchanged; this client does not check whether the item
            // already exists.
            return (CatalogItem)Invoke("CreateDataSource", new object[] { DataSource, Parent, Overwrite, Definition, Properties })[0];
        }

        [SoapDocumentMethod(Action + "CreateCatalogItem", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("ItemInfo")]
        public CatalogItem CreateCatalogItem(string ItemType, string Name, string Parent, bool Overwrite, [XmlElement(DataType = "base64Binary")] byte[] Definition, Property[] Properties, out Warning[] Warnings)
        {
            // Definition is a byte array sent as base64Binary text, as the attribute on the
            // parameter declares.
            var results = Invoke("CreateCatalogItem", new object[] { ItemType, Name, Parent, Overwrite, Definition, Properties });
            // Index 1 holds the first out value, Warnings, and index 0 holds the ItemInfo return
            // value.
            Warnings = (Warning[])results[1];
            return (CatalogItem)results[0];
        }

        [SoapDocumentMethod(Action + "GetPolicies", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlArray("Policies")]
        public Policy[] GetPolicies(string ItemPath, out bool InheritParent)
        {
            var results = Invoke("GetPolicies", new object[] { ItemPath });
            // InheritParent is the second value in the reply, after the Policies array.
            InheritParent = (bool)results[1];
            return (Policy[])results[0];
        }

        [SoapDocumentMethod(Action + "SetPolicies", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SetPolicies(string ItemPath, Policy[] Policies)
        {
            // The operation has no result, so the array Invoke returns is not read.
            Invoke("SetPolicies", new object[] { ItemPath, Policies });
        }

        [SoapDocumentMethod(Action + "SetItemDataSources", RequestNamespace = Ns, ResponseNamespace = Ns, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void SetItemDataSources(string ItemPath, DataSource[] DataSources)
        {
            Invoke("SetItemDataSources", new object[] { ItemPath, DataSources });
        }
    }

    /// <summary>
    /// Each class is serialized in the service namespace, and each property becomes an element
    /// named after it, so property names must match the service's element names.
    /// </summary>
    [XmlType(Namespace = ReportingService2010.Ns)]
    public class CatalogItem
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string TypeName { get; set; }
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class Property
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class Policy
    {
        public string GroupUserName { get; set; }
        public Role[] Roles { get; set; }
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class Role
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class Warning
    {
        public string Code { get; set; }
        public string Severity { get; set; }
        public string ObjectName { get; set; }
        public string ObjectType { get; set; }
        public string Message { get; set; }
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class DataSource
    {
        public string Name { get; set; }
        /// <summary>
        /// The element name decides the concrete type. An Item holding a DataSourceReference is
        /// written as a DataSourceReference element, and each of these three element names is read
        /// back as its matching class.
        /// </summary>
        [XmlElement("DataSourceDefinition", typeof(DataSourceDefinition))]
        [XmlElement("DataSourceReference", typeof(DataSourceReference))]
        [XmlElement("InvalidDataSourceReference", typeof(InvalidDataSourceReference))]
        public DataSourceDefinitionOrReference Item { get; set; }
    }

    /// <summary>
    /// The base class carries no data. Its XmlInclude list lets the serializer write and read the
    /// three derived types wherever the base type is declared.
    /// </summary>
    [XmlType(Namespace = ReportingService2010.Ns)]
    [XmlInclude(typeof(DataSourceDefinition))]
    [XmlInclude(typeof(DataSourceReference))]
    [XmlInclude(typeof(InvalidDataSourceReference))]
    public class DataSourceDefinitionOrReference
    {
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class DataSourceReference : DataSourceDefinitionOrReference
    {
        public string Reference { get; set; }
    }

    /// <summary>
    /// It has no members, so only its element name carries meaning in a message.
    /// </summary>
    [XmlType(Namespace = ReportingService2010.Ns)]
    public class InvalidDataSourceReference : DataSourceDefinitionOrReference
    {
    }

    /// <summary>
    /// Members are written by their names, so renaming one changes the value sent.
    /// </summary>
    [XmlType(Namespace = ReportingService2010.Ns)]
    public enum CredentialRetrievalEnum
    {
        Prompt,
        Store,
        Integrated,
        None,
    }

    [XmlType(Namespace = ReportingService2010.Ns)]
    public class DataSourceDefinition : DataSourceDefinitionOrReference
    {
        public string Extension { get; set; }
        public string ConnectString { get; set; }
        public bool UseOriginalConnectString { get; set; }
        public bool OriginalConnectStringExpressionBased { get; set; }
        /// <summary>
        /// A definition built without setting this asks for integrated credentials.
        /// </summary>
        public CredentialRetrievalEnum CredentialRetrieval { get; set; } = CredentialRetrievalEnum.Integrated;
        public bool WindowsCredentials { get; set; }
        public bool ImpersonateUser { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// A new definition is enabled unless the caller clears this flag.
        /// </summary>
        public bool Enabled { get; set; } = true;
    }
}
