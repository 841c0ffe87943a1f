/*
 * Creates, as migration version 55, the owners table, where each row is linked to one
 * comercioExterior row through idGuidComercioExterior.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    [Migration(55)]
    public class comercioPropietarios : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("comercioPropietarios").Exists())
            {
                // Version 52 must already have created comercioExterior, because the foreign key
                // points there. residenciaFiscal is required, while numeroRegIdTrib may be null.
                Create.Table("comercioPropietarios")
                    .WithColumn("idGuidComercioPropietario").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("numeroRegIdTrib").AsString(50).Nullable()
                    .WithColumn("residenciaFiscal").AsString(50).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("idGuidComercioExterior").AsString(36).NotNullable()
                    .ForeignKey("FK_Propietarios_idGuidComercioExterior", "comercioExterior", "idGuidComercioExterior");
            }
        }
        public override void Down()
        {
            // Unlike Up, this drop has no existence check.
            Delete.Table("comercioPropietarios");
        }
    }
}
