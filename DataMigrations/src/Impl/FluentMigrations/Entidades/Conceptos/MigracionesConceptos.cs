/*
 * Defines the Conceptos table as migration 5 and a later migration 121 that adds the ObjetoImp
 * column to it. FluentMigrator applies them in version order, so the column is added only after
 * the table exists. Both Up methods check the schema first and are skipped when their object is
 * already there.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    [Migration(5)]
    public class Conceptos : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Conceptos").Exists())
            {
                // Each Decimal(15, 6) column holds 15 digits with 6 after the point, so the
                // largest value is 999999999.999999.
                Create.Table("Conceptos")
                    .WithColumn("IdGuidConcepto").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("ClaveProductoServicio").AsString(10).NotNullable()
                    .WithColumn("NumeroIdentificacion").AsString(100).NotNullable()
                    .WithColumn("Cantidad").AsDecimal(15, 6).NotNullable()
                    .WithColumn("ClaveUnidad").AsString(20).NotNullable()
                    .WithColumn("Unidad").AsString(100).NotNullable()
                    .WithColumn("Descripcion").AsString(int.MaxValue).NotNullable()
                    .WithColumn("ValorUnitario").AsDecimal(15, 6).NotNullable()
                    .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                    .WithColumn("Descuento").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                    .ForeignKey("Comprobantes","IdGuidComprobante");
            }
        }

        public override void Down()
        {
            Delete.Table("Conceptos");
        }
    }

    [Migration(121)]
    public class AddColumnaObjetoImp : Migration
    {
        public override void Up()
        {
            // The column is nullable, so rows already in Conceptos get NULL and no default value
            // is needed.
            if (!Schema.Table("Conceptos").Column("ObjetoImp").Exists())
            {
                Alter.Table("Conceptos")
                    .AddColumn("ObjetoImp").AsString(10).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("ObjetoImp").FromTable("Conceptos");
        }
    }
}
