/*
 * Creates the comercioEmisores table, whose rows hold an issuer's address for a comercioExterior
 * record. Down drops the whole table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    [Migration(53)]
    public class comercioEmisores : Migration
    {
        public override void Up()
        {
            // The existence guard lets Up run against a database that already has the table
            // without error. In that case the columns are left as they are.
            if (!Schema.Table("comercioEmisores").Exists())
            {
                // Key and link columns are 36-character strings, the length of a hyphenated GUID.
                // The foreign key requires comercioExterior with an idGuidComercioExterior column
                // to exist when this runs.
                Create.Table("comercioEmisores")
                    .WithColumn("idGuidComercioEmisor").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("curp").AsString(200).Nullable()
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
                    .ForeignKey("FK_Emisores_idGuidComercioExterior","comercioExterior","idGuidComercioExterior");
            }
        }

        public override void Down()
        {
            // The drop is unconditional, unlike Up's guarded create, and discards every stored
            // row.
            Delete.Table("comercioEmisores");
        }
    }
}
