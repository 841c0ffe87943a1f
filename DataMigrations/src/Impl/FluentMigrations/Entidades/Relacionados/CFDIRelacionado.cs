/*
 * Creates the CFDIRelacionado table, each row tied to a parent CFDIRelacionados row through
 * IdGuidRelacionados, then indexes UUIDRelacionado, UUID and Procedencia. Version 37 places it
 * after migration 36, which creates the referenced parent table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Relacionados
{
    [Migration(37)]
    public class CFDIRelacionado : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CFDIRelacionado").Exists())
            {
                // IdGuidRelacionados is 37 characters, the same length as the parent's primary
                // key, so both sides of the foreign key share a type.
                Create.Table("CFDIRelacionado")
                .WithColumn("IdCFDIRelacionado").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("UUIDRelacionado").AsString(36).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidRelacionados").AsString(37).NotNullable()
                .ForeignKey("FK_CFDIRelacionado_IdGuidRelacionados", "CFDIRelacionados", "IdGuidRelacionados");
            }
            if (!Schema.Table("CFDIRelacionado").Index("index_cfdirelacionado").Exists())
            {
                IfDatabase("Mysql")
                    .Execute.Sql("ALTER TABLE `CFDIRelacionado` ADD INDEX `index_cfdirelacionado`(UUIDRelacionado,UUID,Procedencia)");
                IfDatabase("SqlServer")
                    .Execute.Sql("CREATE INDEX index_cfdirelacionado ON CFDIRelacionado(UUIDRelacionado,UUID,Procedencia)");
            }
            // SQLite uses a different index name, so it needs its own existence check rather than
            // sharing the one above.
            if (!Schema.Table("CFDIRelacionado").Index("idx_CFDIRelacionado").Exists())
            {
                IfDatabase("Sqlite")
                    .Execute.Sql("CREATE INDEX idx_CFDIRelacionado ON 'CFDIRelacionado' ('UUIDRelacionado','UUID','Procedencia')");
            }
        }

        public override void Down()
        {
            // Dropping the table also drops whichever of the two indexes was created.
            Delete.Table("CFDIRelacionado");
        }
    }
}
