/*
 * Creates the Receptores table as migration 3, with an identity key and an IdGuidComprobante
 * foreign key to Comprobantes. It then indexes (UUID, Procedencia) through raw SQL whose index
 * name and syntax differ per database engine.
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes;

using FluentMigrator;

[Migration(3)]
public class Receptores : Migration
{
    public override void Up()
    {
        if (!Schema.Table("Receptores").Exists())
        {
            // Comprobantes must already have an IdGuidComprobante column when this runs, or the
            // foreign key cannot be created.
            Create.Table("Receptores")
                .WithColumn("IdReceptor").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("RFC").AsString(13).NotNullable()
                .WithColumn("Nombre").AsString(1500).NotNullable()
                .WithColumn("ResidenciaFiscal").AsString(100).Nullable()
                .WithColumn("NumeroRegistroTributario").AsString(40).Nullable()
                .WithColumn("UsoCFDI").AsString(100).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                    .ForeignKey("Comprobantes", "IdGuidComprobante");
        }

        // Each check tests one engine's index name, and IfDatabase makes the statement inside run
        // only on SqlServer, so on other engines this block is entered but does nothing.
        if (!Schema.Table("Receptores").Index("index_receptor").Exists())
        {
            
            IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_receptor ON Receptores(UUID,Procedencia)"); ;
        }

        if (!Schema.Table("Receptores").Index("index_receptores").Exists())
        {
            IfDatabase("Mysql").Execute.Sql("ALTER TABLE `Receptores` ADD INDEX `index_receptores`(UUID,Procedencia)");
        }

        if (!Schema.Table("Receptores").Index("idx_receptor").Exists())
        {
            IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_receptor ON 'Receptores' ('UUID','Procedencia')");
        }
    }

    /// <summary>
    /// Down drops the whole table, and its indexes go with it.
    /// </summary>
    public override void Down() => Delete.Table("Receptores");
}
