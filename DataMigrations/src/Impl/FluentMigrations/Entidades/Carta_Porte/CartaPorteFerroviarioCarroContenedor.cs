/*
 * Creates the CartaPorteFerroviarioCarroContenedor table for containers on a rail car, storing
 * container type, empty weight and net cargo weight. Each row is bound by a required foreign key
 * to a CartaPorteFerroviarioCarro row. Up does nothing if the table already exists, and Down drops
 * it.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    /// <summary>
    /// The version must stay above CartaPorteFerroviarioCarro's so that table exists before this foreign key
    /// is created.
    /// </summary>
    [Migration(1394697525, "Creamos la tabla CartaPorteFerroviarioCarroContenedor.")]
    public class CartaPorteFerroviarioCarroContenedor: Migration
    {
        public override void Up()
        {
            if (!Schema.Table("CartaPorteFerroviarioCarroContenedor").Exists())
            {

                Create.Table("CartaPorteFerroviarioCarroContenedor")
                    .WithColumn("TipoContenedor").AsString(20).Nullable()
                    .WithColumn("PesoContenedorVacio").AsDecimal(15, 6).Nullable()
                    .WithColumn("PesoNetoMercancia").AsDecimal(15, 6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteFerroviarioCarro").AsString(36).NotNullable()
                    .ForeignKey("FK_FerroviarioCarroContenedor_FerroviarioCarro", "CartaPorteFerroviarioCarro", "IdGuidCartaPorteFerroviarioCarro");
            }

        }



        public override void Down()
        {
            Delete.Table("CartaPorteFerroviarioCarroContenedor");
        }
    }
}
