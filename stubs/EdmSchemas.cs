// Stand-in for the XSD schemas that Mono's System.Data.Entity lacks: Entity Framework validates
// the model and provider-manifest XML against them. One permissive schema per namespace used is put
// into EF's schema caches before it loads the model; EF's own semantic checks still run.
using System;
using System.Data.Objects;
using System.IO;
using System.Reflection;
using System.Xml.Schema;

namespace PostgreSQL.EF4
{
    /// <summary>
    /// Ignores the data-model option, so every kind of schema that EF asks for gets the same
    /// permissive set; the real schema sets differ per option.
    /// </summary>
    static class EdmSchemas
    {
        const string Xsd = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" xmlns:t=\"{0}\" targetNamespace=\"{0}\" elementFormDefault=\"qualified\">" +
            "<xs:complexType name=\"any\"><xs:sequence><xs:any processContents=\"skip\" minOccurs=\"0\" maxOccurs=\"unbounded\"/></xs:sequence>" +
            "<xs:anyAttribute processContents=\"skip\"/></xs:complexType><xs:element name=\"Schema\" type=\"t:any\"/>" +
            "<xs:element name=\"Mapping\" type=\"t:any\"/><xs:element name=\"ProviderManifest\" type=\"t:any\"/></xs:schema>";

        static readonly string[] Namespaces =
        {
            "http://schemas.microsoft.com/ado/2008/09/edm", "http://schemas.microsoft.com/ado/2009/02/edm/ssdl",
            "http://schemas.microsoft.com/ado/2008/09/mapping/cs", "http://schemas.microsoft.com/ado/2006/04/edm/providermanifest"
        };

        internal static void Install()
        {
            var set = new XmlSchemaSet();
            foreach (var ns in Namespaces)
                set.Add(XmlSchema.Read(new StringReader(string.Format(Xsd, ns)), null));
            set.Compile();
            var entity = typeof(ObjectContext).Assembly;
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic;
            entity.GetType("System.Data.Mapping.StorageMappingItemLoader").GetField("s_mappingXmlSchema", flags).SetValue(null, set);
            var memoizer = entity.GetType("System.Data.EntityModel.SchemaObjectModel.Schema+SomSchemaSetHelper")
                .GetField("_cachedSchemaSets", flags).GetValue(null);
            var function = memoizer.GetType().GetField("_function", flags);
            var get = typeof(EdmSchemas).GetMethod(nameof(Get), flags).MakeGenericMethod(function.FieldType.GetGenericArguments()[0]);
            // Each later schema lookup through this cache calls Get, never the original loader.
            function.SetValue(memoizer, Delegate.CreateDelegate(function.FieldType, set, get));
        }

        static XmlSchemaSet Get<TOption>(XmlSchemaSet set, TOption dataModel) => set;
    }
}
