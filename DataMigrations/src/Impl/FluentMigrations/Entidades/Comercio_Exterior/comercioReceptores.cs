/*
 * Creates the comercioReceptores table, whose rows each point by foreign key to a row of
 * comercioExterior, and drops it on rollback; migrations 89 and 97 later widen its address
 * columns.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    [Migration(54)]
    public class comercioReceptores : Migration
    {
        public override void Up()
        {
            // Only creation is guarded: if the table already exists, Up does nothing and leaves it
            // in whatever shape it has. The key is a 36-character string, the length of a GUID in
            // hyphenated text form, and comercioExterior with its idGuidComercioExterior column
            // must exist when this runs, because the constraint is created along with the table.
            if (!Schema.Table("comercioReceptores").Exists())
                Create.Table("comercioReceptores")
                    .WithColumn("idGuidComercioReceptor").AsString(36).NotNullable(). //Agregar respecto a receptores que son agregados desde la clase con el fin de que no se repitan IDs
                    PrimaryKey()
                    .WithColumn("numeroRegIdTrib").AsString(50).Nullable()
                    .WithColumn("calle").AsString(60).NotNullable()
                    .WithColumn("numeroExterior").AsString(10).Nullable()
                    .WithColumn("numeroInterior").AsString(10).Nullable()
                    .WithColumn("colonia").AsString(30).Nullable()
                    .WithColumn("localidad").AsString(50).Nullable()
                    .WithColumn("referencia").AsString(60).Nullable()
                    .WithColumn("municipio").AsString(500).Nullable()
                    .WithColumn("estado").AsString(40).NotNullable()
                    .WithColumn("pais").AsString(30).NotNullable()
                    .WithColumn("codigoPostal").AsString(6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("idGuidComercioExterior").AsString(36).NotNullable()
                    .ForeignKey("FK_Receptores_idGuidComercioExterior","comercioExterior","idGuidComercioExterior");
        }

        public override void Down()
        {
            // Unlike Up, the drop is unconditional and removes every stored receptor row.
            Delete.Table("comercioReceptores");
        }
    }
}
