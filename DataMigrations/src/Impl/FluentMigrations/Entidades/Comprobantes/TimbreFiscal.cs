/*
 * Creates the TimbreFiscal table as migration 4, with an identity key and an IdGuidComprobante
 * foreign key to Comprobantes. It then indexes (UUID, Procedencia) using raw SQL chosen per
 * database engine.
 */
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes;

using FluentMigrator;


[Migration(4)]
public class TimbreFiscal : Migration
{
    public override void Up()
    {
        if (!Schema.Table("TimbreFiscal").Exists())
        {
            Create.Table("TimbreFiscal")
                .WithColumn("IdTimbreFiscal").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Version").AsString(3).NotNullable()
                .WithColumn("FechaTimbrado").AsDateTime().NotNullable()
                .WithColumn("RFCProveedorCertificado").AsString(13).Nullable()
                .WithColumn("Leyenda").AsString(150).Nullable()
                .WithColumn("SelloCFD").AsString(int.MaxValue).NotNullable()
                .WithColumn("NumeroCertificadoSAT").AsString(20).NotNullable()
                .WithColumn("SelloSAT").AsString(int.MaxValue).Nullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                    .ForeignKey("Comprobantes", "IdGuidComprobante");
        }


        // MySQL and SqlServer share the name index_timbreFiscal, so one check guards both
        // statements, and IfDatabase runs only the one that matches the current engine.
        if (!Schema.Table("TimbreFiscal").Index("index_timbreFiscal").Exists())
        {
            IfDatabase("Mysql").Execute.Sql("ALTER TABLE `TimbreFiscal` ADD INDEX `index_timbreFiscal`(UUID,Procedencia)");
            IfDatabase("SqlServer").Execute.Sql("CREATE INDEX index_timbreFiscal ON TimbreFiscal(UUID,Procedencia)"); ;

        }

        // SQLite uses its own index name, so it is checked separately.
        if (!Schema.Table("TimbreFiscal").Index("idx_timbreFiscal").Exists())
        {
            IfDatabase("Sqlite").Execute.Sql("CREATE INDEX idx_timbreFiscal ON 'TimbreFiscal' ('UUID','Procedencia')");
        }

    }

    /// <summary>
    /// Down drops the table, and the indexes Up created go with it.
    /// </summary>
    public override void Down() => Delete.Table("TimbreFiscal");
}
