/*
 * Creates the CFDIRelacionados table when missing, keyed by a 37-character string and linked to
 * Comprobantes through IdGuidComprobante. Migrations 37 and 157 depend on this table, so its
 * version must stay lower than theirs.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Relacionados
{
    [Migration(36)]
    public class CFDIRelacionados : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CFDIRelacionados").Exists())
            {
                Create.Table("CFDIRelacionados")
                .WithColumn("IdGuidRelacionados").AsString(37).NotNullable().PrimaryKey()
                .WithColumn("TipoRelacion").AsString(100).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                .ForeignKey("FK_CFDIRelacionados_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");
            }
        }

        public override void Down()
        {
            // On rollback, migration 37 is reverted first, which drops the child table whose
            // foreign key references this one.
            Delete.Table("CFDIRelacionados");
        }
    }
}
