/*
 * Creates the leyendasFiscales table, whose rows each point at a Comprobantes row; Down drops the
 * table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Leyendas_Fiscales
{
    /// <summary>
    /// Version 60 comes before 61, whose leyenda table references this one, so this must be applied
    /// first and rolled back after it.
    /// </summary>
    [Migration(60, TransactionBehavior.Default)]
    public class leyendasFiscales : FluentMigrator.Migration
    {
        public override void Up()
        {
            if (!Schema.Table("leyendasFiscales").Exists())
            {
                // Comprobantes must already have an IdGuidComprobante column, or creating the
                // foreign key fails.
                Create.Table("leyendasFiscales")
                   .WithColumn("idGuidLeyendasFiscales").AsString(37).NotNullable().PrimaryKey()
                   .WithColumn("version").AsString(5).NotNullable()
                   .WithColumn("UUID").AsString(36).NotNullable()
                   .WithColumn("Procedencia").AsString(2).Nullable()
                   .WithColumn("IdGuidComprobante").AsString(36).NotNullable().ForeignKey("FK_leyendasFiscales_IdGuidComprobante", "Comprobantes", "IdGuidComprobante");

            }
        }

        public override void Down()
        {
            Delete.Table("leyendasFiscales");
        }
    }
}
