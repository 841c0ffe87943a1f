/*
 * Defines a FluentMigrator migration that creates the location table, whose rows hang off a
 * CartaPorte row through a required key. Its version is just below the one for
 * CartaPorteUbicacionDomicilio, so upward runs create this table before the address table that
 * references it, and rollbacks drop it after that table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697511)]
    public class CartaPorteUbicacion : Migration
    {
        public override void Up() {
            if (!Schema.Table("CartaPorteUbicacion").Exists())
            {
                Create.Table("CartaPorteUbicacion")
                .WithColumn("IdGuidCartaPorteUbicacion").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("TipoUbicacion").AsString(60).NotNullable()
                .WithColumn("IDUbicacion").AsString(10).Nullable()
                .WithColumn("RFCRemitenteDestinatario").AsString(13).Nullable()
                .WithColumn("NombreRemitenteDestinatario").AsString(500).Nullable()
                .WithColumn("NumRegIdTrib").AsString(50).Nullable()
                .WithColumn("ResidenciaFiscal").AsString(6).Nullable()
                .WithColumn("NumEstacion").AsString(30).Nullable()
                .WithColumn("NombreEstacion").AsString(100).Nullable()
                .WithColumn("NavegacionTrafico").AsString(30).Nullable()
                .WithColumn("FechaHoraSalidaLlegada").AsString(60).Nullable()
                .WithColumn("TipoEstacion").AsString(30).Nullable()
                .WithColumn("DistanciaRecorrida").AsDecimal(15, 6).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidCartaPorte").AsString(36).NotNullable()
                .ForeignKey("FK_Ubicacion_CartaPorte", "CartaPorte", "IdGuidCartaPorte");
            }
        }

        public override void Down() {
            Delete.Table("CartaPorteUbicacion");
        }
    }
}
