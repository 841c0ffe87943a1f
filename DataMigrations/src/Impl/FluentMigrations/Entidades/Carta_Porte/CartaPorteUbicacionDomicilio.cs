/*
 * Defines a FluentMigrator migration that creates the address table for locations, each address
 * row pointing through a required key to a CartaPorteUbicacion row. Up creates the table only when
 * it is absent, and Down drops it together with its foreign key.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697512)]
    public class CartaPorteUbicacionDomicilio : Migration
    {
        public override void Up() {
            if (!Schema.Table("CartaPorteUbicacionDomicilio").Exists())
            {
                Create.Table("CartaPorteUbicacionDomicilio")
                .WithColumn("calle").AsString(60).NotNullable()
                .WithColumn("numeroExterior").AsString(10).Nullable()
                .WithColumn("numeroInterior").AsString(10).Nullable()
                .WithColumn("colonia").AsString(30).Nullable()
                .WithColumn("localidad").AsString(50).Nullable()
                .WithColumn("referencia").AsString(60).Nullable()
                .WithColumn("municipio").AsString(500).Nullable()
                .WithColumn("estado").AsString(40).NotNullable()
                .WithColumn("pais").AsString(30).NotNullable()
                .WithColumn("codigoPostal").AsString(15).NotNullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidCartaPorteUbicacion").AsString(36).NotNullable()
                .ForeignKey("FK_Domicilio_CartaPorteUbicacion", "CartaPorteUbicacion", "IdGuidCartaPorteUbicacion");
            }
        }

        public override void Down() {
            Delete.Table("CartaPorteUbicacionDomicilio");
        }
    }
}
