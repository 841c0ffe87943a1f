/*
 * Migration version 43 creates ImpuestosTrasladadosLocales with the same columns as
 * ImpuestosRetenidosLocales. Like that table, it points at ImpuestosLocales through
 * IdGuidImpuestoLocal with a named foreign key.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.ImpuestosLocales
{
    [Migration(43)]
    public class ImpuestosTrasladadosLocales : Migration
    {
        public override void Up()
        {
            // When the table already exists nothing is created, so a column or key missing from
            // that table is not added here.
            if (!Schema.Table("ImpuestosTrasladadosLocales").Exists())
            {
                Create.Table("ImpuestosTrasladadosLocales")
                   .WithColumn("IdImpuestoTrasladadoLocal").AsInt32().NotNullable().Identity().PrimaryKey()//ok
                   .WithColumn("Impuesto").AsString(100).NotNullable()//ok
                   .WithColumn("Tasa").AsString(50).Nullable()//ok
                   .WithColumn("Importe").AsDecimal(15, 6).Nullable()//ok
                   .WithColumn("UUID").AsString(36).NotNullable()//ok
                   .WithColumn("Procedencia").AsString(2).Nullable()
                   .WithColumn("IdGuidImpuestoLocal").AsString(36).NotNullable()//ok
                   .ForeignKey("FK_ImpuestosTrasladadosLocales_IdGuidImpuestoLocal", "ImpuestosLocales", "IdGuidImpuestoLocal");
            }
        }

        public override void Down()
        {
            // In a rollback this runs before the Down of version 41, so ImpuestosLocales is
            // dropped only after this reference to it is gone.
            Delete.Table("ImpuestosTrasladadosLocales");
        }
    }
}
