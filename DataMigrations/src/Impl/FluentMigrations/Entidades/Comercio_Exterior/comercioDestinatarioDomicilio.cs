/*
 * Creates the table of delivery addresses for the recipients of the foreign-trade complement when
 * it is missing, and drops it on rollback. Up does nothing when a table of that name already
 * exists, whatever its columns are.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// Migration 162 creates the recipient address table, with the address widths that 88 and 89
    /// gave the issuer and receiver tables; each row belongs to one comercioDestinatarios record.
    /// </summary>
    [Migration(162)]
    public class comercioDestinatarioDomicilio : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("comercioDestinatarioDomicilio").Exists())
            {
                // idGuidComercioDestinatario references comercioDestinatarios, so migration 161
                // must already have created that table; FluentMigrator applies versions in
                // ascending order, which ensures this. calle, estado, pais and codigoPostal are
                // required, and the other address parts may be null.
                Create.Table("comercioDestinatarioDomicilio")
                    .WithColumn("idGuidComercioDestinatarioDomicilio").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("calle").AsString(200).NotNullable()
                    .WithColumn("numeroExterior").AsString(60).Nullable()
                    .WithColumn("numeroInterior").AsString(60).Nullable()
                    .WithColumn("colonia").AsString(150).Nullable()
                    .WithColumn("localidad").AsString(150).Nullable()
                    .WithColumn("referencia").AsString(300).Nullable()
                    .WithColumn("municipio").AsString(500).Nullable()
                    .WithColumn("estado").AsString(40).NotNullable()
                    .WithColumn("pais").AsString(30).NotNullable()
                    .WithColumn("codigoPostal").AsString(15).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("idGuidComercioDestinatario").AsString(36).NotNullable()
                    .ForeignKey("FK_DestinatarioDomicilio_idGuidComercioDestinatario", "comercioDestinatarios", "idGuidComercioDestinatario");
            }
        }

        public override void Down()
        {
            // Removes the table and all its rows with no existence check. On rollback, 162 is
            // undone before 161, so the referenced recipient table still exists at this point.
            Delete.Table("comercioDestinatarioDomicilio");
        }
    }
}
