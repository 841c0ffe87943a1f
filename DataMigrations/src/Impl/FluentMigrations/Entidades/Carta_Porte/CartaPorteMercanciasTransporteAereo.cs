/*
 * Creates the CartaPorteMercanciasTransporteAereo table, linked to CartaPorteMercancias by a
 * required foreign key, and drops it on rollback. Its version, 1394697520, makes it run after
 * migrations 1394697514 and 1394697515 when going up.
 */
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [FluentMigrator.Migration(1394697520)]
    public class CartaPorteMercanciasTransporteAereo : FluentMigrator.Migration
    {
        public override void Up()
        {
            // Up does nothing when the table already exists, leaving that definition untouched.
            if (!Schema.Table("CartaPorteMercanciasTransporteAereo").Exists())
            {
                // Each row must name an existing CartaPorteMercancias row in
                // IdGuidCartaPorteMercancias. UUID is also required, while every other column may
                // be null.
                Create.Table("CartaPorteMercanciasTransporteAereo")
                    .WithColumn("PermSCT").AsString(20).Nullable()
                    .WithColumn("NumPermisoSCT").AsString(50).Nullable()
                    .WithColumn("MatriculaAeronave").AsString(20).Nullable()
                    .WithColumn("NombreAseg").AsString(70).Nullable()
                    .WithColumn("NumPolizaSeguro").AsString(40).Nullable()
                    .WithColumn("NumeroGuia").AsString(20).Nullable()
                    .WithColumn("LugarContrato").AsString(20).Nullable()
                    .WithColumn("CodigoTransportista").AsString(20).Nullable()
                    .WithColumn("RFCEmbarcador").AsString(15).Nullable()
                    .WithColumn("NacionalidadEmbarc").AsString(20).Nullable()
                    .WithColumn("NumRegIdTribEmbarc").AsString(50).Nullable()
                    .WithColumn("ResidenciaFiscalEmbarc").AsString(20).Nullable()
                    .WithColumn("NombreEmbarcador").AsString(400).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable()
                        .ForeignKey("FK_Aero_CartaPorteMercancias", "CartaPorteMercancias", "IdGuidCartaPorteMercancias")
                    ;
            }
        }
        /// <summary>
        /// Drops the table unconditionally, including one that Up found already present.
        /// </summary>
        public override void Down()
        {
            Delete.Table("CartaPorteMercanciasTransporteAereo");
        }
    }
}
