/*
 * FluentMigrator migration 103 creates the AerolineaOtrosCargos table, linked to Aerolineas by
 * IdGuidAerolinea, and drops it on rollback.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Aerolinea
{
    [Migration(103)]
    public class OtrosCargos : Migration
    {
        public override void Up()
        {
            // The existence check lets Up run without failing on a database where the table
            // already exists.
            if (!Schema.Table("AerolineaOtrosCargos").Exists())
            {
                Create.Table("AerolineaOtrosCargos")
                    .WithColumn("IdGuidOtroCargo").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("TotalOtrosCargos").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidAerolinea").AsString(37).NotNullable()
                    .ForeignKey("FK_IdGuidAerolinea","Aerolineas", "IdGuidAerolinea")
                    ;
            }
            
        }

        public override void Down()
        {
            // Drops the table unconditionally, including one that Up skipped because it already
            // existed.
            Delete.Table("AerolineaOtrosCargos");
        }
    }
}
