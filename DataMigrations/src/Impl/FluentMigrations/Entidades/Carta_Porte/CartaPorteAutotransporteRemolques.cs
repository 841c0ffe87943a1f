/*
 * Creates CartaPorteAutotransporteRemolque for trailer subtype and plate data, linking each row to
 * a CartaPorteMercanciasAutotransporte row by a non-null foreign key. The table name is singular
 * although the class name is plural, and Up and Down both use the singular name.
 */
using DataMigrations.src.definiciones;
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [Migration(fecha_hora: 1394697600, seccion: MigracionSchema.Conceptos, detalle: MigracionSchema.Insert,
        notas: @"Se crea la tabla para manejar los seguros del autotransporte de carta porte.")]
    public class CartaPorteAutotransporteRemolques : Migration
    {
        public override void Up()
        {
            // The foreign key column has no unique constraint, so one autotransporte row can have
            // any number of remolque rows.
            if (!Schema.Table("CartaPorteAutotransporteRemolque").Exists())
            Create.Table("CartaPorteAutotransporteRemolque")
                .WithColumn("SubTipoRem").AsString(60).Nullable()
                .WithColumn("Placa").AsString(20).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidCartaPorteMercanciasAutotransporte").AsString(36).NotNullable().ForeignKey("FK_Remolques_Autotransporte", "CartaPorteMercanciasAutotransporte", "IdGuidCartaPorteMercanciasAutotransporte");
        }

        public override void Down()
        {
            Delete.Table("CartaPorteAutotransporteRemolque");
        }
    }
}
