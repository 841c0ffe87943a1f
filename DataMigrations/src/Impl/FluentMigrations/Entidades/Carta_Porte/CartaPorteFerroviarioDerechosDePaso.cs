/*
 * Creates the CartaPorteFerroviarioDerechosDePaso table for rail right-of-way entries, holding a
 * right-of-way type and paid kilometrage. Each entry is tied by a required foreign key to a
 * CartaPorteMercancias row. Up skips creation when the table exists, and Down drops it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [Migration(1394697526, "Creamos la tabla CartaPorteFerroviarioDerechosDePaso.")]
    public class CartaPorteFerroviarioDerechosDePaso: Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CartaPorteFerroviarioDerechosDePaso").Exists())
            {

                Create.Table("CartaPorteFerroviarioDerechosDePaso")
                    .WithColumn("TipoDerechoDePaso").AsString(20).Nullable()
                    .WithColumn("KilometrajePagado").AsDecimal(15, 6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable()
                    .ForeignKey("FK_DerechosPaso_CartaPorteMercancias", "CartaPorteMercancias", "IdGuidCartaPorteMercancias");
            }

        }



        public override void Down()
        {
            Delete.Table("CartaPorteFerroviarioDerechosDePaso");
        }
    }
}
