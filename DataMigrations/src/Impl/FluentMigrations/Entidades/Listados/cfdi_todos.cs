/*
 * Defines migration 84, which creates the cfdi_todos table and then brings it up to date on MySQL,
 * SQL Server and SQLite. Up runs a series of guarded steps: it creates the table only if it is
 * absent, adds four decimal columns one by one only if each is missing, and then adds
 * provider-specific indexes only if they are not already there. Because every step checks the
 * current schema first, the migration can run against a fresh database or one where some of these
 * objects already exist. Down reverses all of it by dropping the whole table.
 */
using System;


using System.Linq;
using FluentMigrator;
using DataMigrations.src.Impl.FluentMigrations;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    /*
     * Migracion genérica.
     * 
     * Se deben agregar tantas clases como se requieran, de manera que se manejan como una especie de script de actualización de base 
     * de datos asociada a una versión específica.
     * 
     * 
     * Cada clase debe contar con el atributo [FluentMigrator.Migration]
     * 
     * El número que se encuentra como parámetro del atributo es la versión de la migración, esta debe de crecer en forma ascendente
     * para cada clase en particular, en caso de que se de una diferencia entre las versiones de la base de datos y las de las clases, estas 
     * se actualizarán despues de haber sido ejecutada dicha migración.
     * 
     * En caso de aparecer un exception, la transacción completa se terminará haciendo rollback, es decir, si existieran cambios en la base de datos 
     * independientemente de las tablas que actualice la migración se revertirán todos los cambios realizados.
     * 
     * Para obtener las columnas de las tablas, Mysql (SELECT table_name,column_name, Data_Type, CHARACTER_MAXIMUM_LENGTH  FROM information_schema.columns where table_name = 'cfdi_todos';
     * SQLServer (SELECT  * From  INFORMATION_SCHEMA.COLUMNS  WHERE TABLE_NAME = 'cfdi_todos')
     */
   
    [FluentMigrator.Migration(84)]
    public class cfdi_todos:Migration
    {
        /// <summary>
        /// Each schema check is made while Up builds its expressions, and the table, columns and
        /// indexes are created afterwards in the order they are added here. On a fresh database the
        /// create comes first, and the ALTER and index statements then run against the new table.
        /// </summary>
        public override void Up()
        {

            // An existing table is left exactly as it is. Only the columns and indexes guarded
            // further down are added to it, so changes to the column lists below do not reach
            // databases that already have this table.
            if(!Schema.Table("cfdi_todos").Exists())
            {
                // The MySQL and the SQL Server/SQLite definitions list the same 44 columns in the
                // same order, with UUID as the primary key. They differ only in the types of the
                // five long text columns. Any column change has to be made in both lists, or the
                // providers end up with different schemas. Each decimal(15, 6) column holds up to
                // 9 integer digits and 6 decimal places, for example 123456789.123456.
                IfDatabase("Mysql").Create.Table("cfdi_todos")
                                .WithColumn("UUID").AsString(36).NotNullable().PrimaryKey()
                                .WithColumn("Version").AsString(3).NotNullable()
                                .WithColumn("OrigenProcedencia").AsString(2).Nullable()
                                .WithColumn("TipoDato").AsString(1).NotNullable()
                                .WithColumn("Movimiento").AsString(50).Nullable()
                                .WithColumn("RFC_Emisor").AsString(13).Nullable()
                                .WithColumn("RazonSocialEmisor").AsString(5000).Nullable()
                                .WithColumn("RFC_Receptor").AsString(13).Nullable()
                                .WithColumn("RazonSocialReceptor").AsString(5000).Nullable()
                                .WithColumn("PacCertificador").AsString(13).Nullable()
                                .WithColumn("Fecha").AsDateTime().Nullable()
                                .WithColumn("TipoComprobante").AsString(45).Nullable()
                                .WithColumn("Serie").AsString(25).Nullable()
                                .WithColumn("Folio").AsString(40).Nullable()
                                .WithColumn("Status").AsString(30).Nullable()
                                .WithColumn("CondicionesPago").AsString(1000).Nullable()
                                .WithColumn("MetodoPago").AsString(500).Nullable()
                                .WithColumn("Descripcion").AsCustom("mediumtext").Nullable()
                                .WithColumn("LugarExpedicion").AsCustom("mediumtext").Nullable()
                                .WithColumn("Subtotal").AsDecimal(15, 6).Nullable()
                                .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                                .WithColumn("Total").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable()
                                .WithColumn("TipoValidez").AsString(50).Nullable()
                                .WithColumn("IndexImagen").AsString(2).Nullable()
                                .WithColumn("DescripcionValidez").AsCustom("mediumtext").Nullable()
                                .WithColumn("FechaCancelacion").AsDateTime().Nullable()
                                .WithColumn("IsCFDI_Relacionado").AsAnsiString().Nullable()
                                .WithColumn("NumeroCFDI_Relacionados").AsString(5).Nullable()
                                .WithColumn("IsPagos").AsAnsiString().Nullable()
                                .WithColumn("NumeroPagoRelacionado").AsString(5).Nullable()
                                .WithColumn("NumeroDocumentoRelacionado").AsString(5).Nullable()
                                .WithColumn("PathSat").AsString(250).Nullable()
                                .WithColumn("PathLocal").AsString(250).Nullable()
                                .WithColumn("FechaProcesado").AsDateTime().Nullable()
                                .WithColumn("IsBlackList").AsString(1).Nullable();

                // Where MySQL uses mediumtext, this branch uses a 5000-character string. The two
                // RazonSocial columns are declared here with a literal Varchar(5000) custom type
                // rather than AsString.
                IfDatabase("SqlServer", "Sqlite").Create.Table("cfdi_todos")
                                .WithColumn("UUID").AsString(36).NotNullable().PrimaryKey()
                                .WithColumn("Version").AsString(3).NotNullable()
                                .WithColumn("OrigenProcedencia").AsString(2).Nullable()
                                .WithColumn("TipoDato").AsString(1).NotNullable()
                                .WithColumn("Movimiento").AsString(50).Nullable()
                                .WithColumn("RFC_Emisor").AsString(13).Nullable()
                                .WithColumn("RazonSocialEmisor").AsCustom("Varchar(5000)").Nullable()
                                .WithColumn("RFC_Receptor").AsString(13).Nullable()
                                .WithColumn("RazonSocialReceptor").AsCustom("Varchar(5000)").Nullable()
                                .WithColumn("PacCertificador").AsString(13).Nullable()
                                .WithColumn("Fecha").AsDateTime().Nullable()
                                .WithColumn("TipoComprobante").AsString(45).Nullable()
                                .WithColumn("Serie").AsString(25).Nullable()
                                .WithColumn("Folio").AsString(40).Nullable()
                                .WithColumn("Status").AsString(30).Nullable()
                                .WithColumn("CondicionesPago").AsString(1000).Nullable()
                                .WithColumn("MetodoPago").AsString(500).Nullable()
                                .WithColumn("Descripcion").AsString(5000).Nullable()
                                .WithColumn("LugarExpedicion").AsString(5000).Nullable()
                                .WithColumn("Subtotal").AsDecimal(15, 6).Nullable()
                                .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                                .WithColumn("Total").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidoIVA").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidoIEPS").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidoISR").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalRetenidos").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalTrasladadoIVA").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalTrasladadoIEPS").AsDecimal(15, 6).Nullable()
                                .WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable()
                                .WithColumn("TipoValidez").AsString(50).Nullable()
                                .WithColumn("IndexImagen").AsString(2).Nullable()
                                .WithColumn("DescripcionValidez").AsString(5000).Nullable()
                                .WithColumn("FechaCancelacion").AsDateTime().Nullable()
                                .WithColumn("IsCFDI_Relacionado").AsAnsiString().Nullable()
                                .WithColumn("NumeroCFDI_Relacionados").AsString(5).Nullable()
                                .WithColumn("IsPagos").AsAnsiString().Nullable()
                                .WithColumn("NumeroPagoRelacionado").AsString(5).Nullable()
                                .WithColumn("NumeroDocumentoRelacionado").AsString(5).Nullable()
                                .WithColumn("PathSat").AsString(250).Nullable()
                                .WithColumn("PathLocal").AsString(250).Nullable()
                                .WithColumn("FechaProcesado").AsDateTime().Nullable()
                                .WithColumn("IsBlackList").AsString(1).Nullable();
            }
            
            // None of the four totals below is in either create list. On a fresh database each
            // check finds its column missing, so the column is added right after the table is
            // created. On an older table, only the columns it lacks are added, each as a nullable
            // decimal(15, 6).
            if(!Schema.Table("cfdi_todos").Column("TotalTrasladadoIVADieciseis").Exists())
                Alter.Table("cfdi_todos").AddColumn("TotalTrasladadoIVADieciseis").AsDecimal(15, 6).Nullable();
            
            // This column gets its own existence check, so a table that already has some of the
            // four columns is not touched for those.
            if (!Schema.Table("cfdi_todos").Column("TotalTrasladadoIVAExento").Exists())
                Alter.Table("cfdi_todos").AddColumn("TotalTrasladadoIVAExento").AsDecimal(15, 6).Nullable();

            // This guard follows the same pattern as the two columns above.
            if (!Schema.Table("cfdi_todos").Column("TotalTrasladadoIVACero").Exists())
                Alter.Table("cfdi_todos").AddColumn("TotalTrasladadoIVACero").AsDecimal(15, 6).Nullable();

            // This is the last of the four optional totals. A new column added this way must also
            // get its own check, because the create lists above do not run on existing tables.
            if (!Schema.Table("cfdi_todos").Column("TotalTrasladadoIVAOcho").Exists())
                Alter.Table("cfdi_todos").AddColumn("TotalTrasladadoIVAOcho").AsDecimal(15, 6).Nullable();

            // The existence check runs on every provider, but only MySQL gets this composite index
            // on UUID and Fecha. On SQL Server and SQLite the index stays absent, and this check
            // passes each time without creating anything.
            if (!Schema.Table("cfdi_todos").Index("index_todos_UUID").Exists())
                IfDatabase("Mysql").Execute.Sql("ALTER TABLE `cfdi_todos` ADD INDEX `index_todos_UUID`(UUID,Fecha)");

            // MySQL and SQL Server share the index name index_todos, while SQLite uses idx_todos
            // in its own check further down. A database is therefore checked only for the name its
            // own provider creates.
            if (!Schema.Table("cfdi_todos").Index("index_todos").Exists())
            {
                // On MySQL this is a FULLTEXT index over twelve text columns. It leaves out UUID
                // and Fecha, which the index_todos_UUID index above covers.
                IfDatabase("Mysql").Execute.Sql("ALTER TABLE `cfdi_todos` ADD FULLTEXT INDEX `index_todos`(Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,TipoComprobante,Serie,Folio,Status,OrigenProcedencia,TipoDato,Movimiento)");
                // On SQL Server this is an ordinary composite index over fourteen columns: UUID
                // and Fecha first, then the same twelve columns as the MySQL full-text index.
                IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_todos ON cfdi_todos(UUID,Fecha,Version,RFC_Emisor,RazonSocialEmisor,RFC_Receptor,RazonSocialReceptor,TipoComprobante,Serie,Folio,Status,OrigenProcedencia,TipoDato,Movimiento)");
            }

            // SQLite gets the same fourteen-column composite index as SQL Server, under the name
            // idx_todos. The guard checks that name, so an index_todos index does not stop this
            // one from being created.
            if (!Schema.Table("cfdi_todos").Index("idx_todos").Exists())
                IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_todos ON 'cfdi_todos' ('UUID','Fecha','Version','RFC_Emisor','RazonSocialEmisor','RFC_Receptor','RazonSocialReceptor','TipoComprobante','Serie','Folio','Status','OrigenProcedencia','TipoDato','Movimiento')");
            

        }
        /// <summary>
        /// This drops the whole table rather than undoing each step. Every row goes with it, along
        /// with the four added columns and the indexes.
        /// </summary>
        public override void Down()
        {
            // Nothing is checked before the drop, unlike the guarded steps in Up.
            Delete.Table("cfdi_todos");
        }
    }
}
