/*
 * Creates, as migration version 58, the table of brand, model, submodel and serial number details,
 * each row tied to one comercioMercancia row. As the highest version of these four, it runs after
 * its parent exists and is rolled back first.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    [Migration(58)]
    public class comercioMercanciaDescripcionesEspecificas : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("comercioMercanciaDescripcionesEspecificas").Exists())
            {
                // Every descriptive column is optional, so a row may hold only its key, UUID,
                // Procedencia and parent key. The foreign key applies to the last column declared.
                Create.Table("comercioMercanciaDescripcionesEspecificas")
                .WithColumn("idGuidMercanciaDescripcionEspecifica").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("marca").AsString(40).Nullable()//nullable
                .WithColumn("modelo").AsString(100).Nullable()//nullable
                .WithColumn("subModelo").AsString(60).Nullable()//nullable
                .WithColumn("numeroSerie").AsString(50).Nullable()//nullable
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("idGuidComercioMercancia").AsString(36).NotNullable()
                .ForeignKey("FK_Description_idGuidComercioMercancia", "comercioMercancia", "idGuidComercioMercancia");
            }
        }
        public override void Down()
        {
            Delete.Table("comercioMercanciaDescripcionesEspecificas");
        }
    }
}
