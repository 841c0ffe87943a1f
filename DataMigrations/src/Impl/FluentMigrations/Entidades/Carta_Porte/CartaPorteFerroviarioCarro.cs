/*
 * Creates the CartaPorteFerroviarioCarro table for rail cars, with type, registration, guide and
 * net tonnage columns. Each car is linked through a required foreign key to
 * CartaPorteMercanciasTransporteFerroviario. Up skips creation when the table already exists, and
 * Down drops it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    /// <summary>
    /// Runs before CartaPorteFerroviarioCarroContenedor, whose container table references this one.
    /// </summary>
    [Migration(1394697524, "Creamos la tabla CartaPorteFerroviarioCarro.")]
    public class CartaPorteFerroviarioCarro: Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CartaPorteFerroviarioCarro").Exists())
            {

                Create.Table("CartaPorteFerroviarioCarro")
                    .WithColumn("IdGuidCartaPorteFerroviarioCarro").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("TipoCarro").AsString(20).Nullable()
                    .WithColumn("MatriculaCarro").AsString(20).Nullable()
                    .WithColumn("GuiaCarro").AsString(20).Nullable()
                    .WithColumn("ToneladasNetasCarro").AsDecimal(15, 6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidTransporteFerroviario").AsString(36).NotNullable()
                    .ForeignKey("FK_FerroviarioCarro_CartaPorteMercancias", "CartaPorteMercanciasTransporteFerroviario", "IdGuidTransporteFerroviario");
            }

        }



        public override void Down()
        {
            // FluentMigrator rolls back in descending version, so the container table that
            // references this one is dropped first and its foreign key does not block this drop.
            Delete.Table("CartaPorteFerroviarioCarro");
        }
    }
}
