/*
 * Creates the Parte table as migration 8. Each row belongs to one Conceptos row through
 * IdGuidConcepto, and Down drops the table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    [Migration(8)]
    public class Parte : Migration
    {
        public override void Up()
        {
            // Skipping when the table exists lets the migration run on a database that already
            // holds it.
            if (!Schema.Table("Parte").Exists())
            {
                Create.Table("Parte")
                    .WithColumn("IdGuidParte").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("Cantidad").AsDecimal(15, 6).NotNullable()
                    .WithColumn("Unidad").AsString(30).NotNullable()
                    .WithColumn("NoIdentificacion").AsString(5).NotNullable()
                    .WithColumn("Descripcion").AsString(100).NotNullable()
                    .WithColumn("ValorUnitario").AsDecimal(15, 6).NotNullable()
                    .WithColumn("ClaveProductoServicio").AsString(10).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidConcepto").AsString(37).NotNullable()
                    .ForeignKey("Conceptos", "IdGuidConcepto");
            }
        }

        public override void Down()
        {
            // On rollback FluentMigrator runs Down methods in descending version order. Migration
            // 10 therefore removes cuentapredial, which points at this table, before this runs.
            Delete.Table("Parte");
        }
    }
}
