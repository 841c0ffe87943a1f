/*
 * Migration 104 creates the AerolineaCargos table and drops it on rollback. Each charge row
 * carries a code, a decimal amount, a UUID, an optional Procedencia and a required link to a row
 * of AerolineaOtrosCargos.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Aerolinea
{
    [Migration(104)]
    public class Cargos : Migration
    {
        public override void Up()
        {
            // Because of the foreign key, AerolineaOtrosCargos must already exist with an
            // IdGuidOtroCargo column when this table is created.
            if (!Schema.Table("AerolineaCargos").Exists())
            {
                Create.Table("AerolineaCargos")
                    .WithColumn("IdGuidCargo").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("Codigo").AsString(500).NotNullable()
                    .WithColumn("Importe").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidOtroCargo").AsString(37).NotNullable()
                    .ForeignKey("FK_IdGuidOtroCargo", "AerolineaOtrosCargos", "IdGuidOtroCargo")
                ;
            }
            
        }

        public override void Down()
        {
            Delete.Table("AerolineaCargos");
        }
    }
}
