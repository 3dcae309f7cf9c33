// Stand-in for an Entity Framework 4 provider for PostgreSQL, which no registry serves:
// the factory that Web.config registers and the SSDL names, its DbProviderServices and
// provider manifest. Connections and commands come from the Npgsql package.
using System;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.IO;
using System.Xml;
using Npgsql;

namespace PostgreSQL.EF4
{
    public sealed class ProviderFactory : DbProviderFactory, IServiceProvider
    {
        public static readonly ProviderFactory Instance = new ProviderFactory();

        static ProviderFactory()
        {
            EdmSchemas.Install();
        }

        public override DbConnection CreateConnection() => new NpgsqlConnection();

        public override DbCommand CreateCommand() => new NpgsqlCommand();

        /// <summary>
        /// Any service type other than DbProviderServices gives null, and each call builds a new
        /// ProviderServices.
        /// </summary>
        public object GetService(Type serviceType) => serviceType == typeof(DbProviderServices) ? new ProviderServices() : null;
    }

    class ProviderServices : DbProviderServices
    {
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree tree) =>
            CreateCommandDefinition(SqlGenerator.Generate(tree));

        /// <summary>
        /// The token is fixed and the connection is never read, where a full provider derives it
        /// from the server.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "15";

        protected override DbProviderManifest GetDbProviderManifest(string token) => new ProviderManifest();
    }

    class ProviderManifest : DbXmlEnabledProviderManifest
    {
        const string Xml = "<ProviderManifest Namespace=\"PostgreSQL\" xmlns=\"http://schemas.microsoft.com/ado/2006/04/edm/providermanifest\"><Types>" +
            "<Type Name=\"int4\" PrimitiveTypeKind=\"Int32\"/><Type Name=\"text\" PrimitiveTypeKind=\"String\"><FacetDescriptions>" +
            "<MaxLength Constant=\"true\" DefaultValue=\"1073741823\"/><Unicode Constant=\"true\" DefaultValue=\"true\"/>" +
            "<FixedLength Constant=\"true\" DefaultValue=\"false\"/></FacetDescriptions></Type>" +
            "<Type Name=\"float8\" PrimitiveTypeKind=\"Double\"/></Types></ProviderManifest>";

        public ProviderManifest() : base(XmlReader.Create(new StringReader(Xml))) { }

        /// <summary>
        /// Builds a default usage from the primitive kind alone, so the store type's facets, such
        /// as MaxLength, are not carried over.
        /// </summary>
        public override TypeUsage GetEdmType(TypeUsage storeType) =>
            TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveType(((PrimitiveType)storeType.EdmType).PrimitiveTypeKind));

        /// <summary>
        /// Throws where a full provider manifest maps each EDM type to a store type, so nothing
        /// that needs that mapping can run.
        /// </summary>
        public override TypeUsage GetStoreType(TypeUsage edmType) => throw new NotSupportedException();

        /// <summary>
        /// Throws where a full provider manifest returns its store schema information.
        /// </summary>
        protected override XmlReader GetDbInformation(string informationType) => throw new NotSupportedException();
    }
}
