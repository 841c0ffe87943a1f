/*
 * Creates the table that holds vehicle identification data (configuration, plate, model year) for
 * an autotransporte record. Each row is tied to one CartaPorteMercanciasAutotransporte row through
 * a non-null foreign key, so that table must exist when Up runs. The same fluent definition serves
 * every provider.
 */
using DataMigrations.src.definiciones;
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    [Migration(fecha_hora: 1394697599, seccion: MigracionSchema.Conceptos, detalle: MigracionSchema.Insert,
        notas: @"Se crea la tabla para manejar los seguros del autotransporte de carta porte.")]
    public class CartaPorteAutotransporteIdentificacionVehicular : Migration
    {
        public override void Up()
        {
            // Without braces, the guard covers only the Create statement, so Up does nothing when
            // the table already exists.
            if (!Schema.Table("CartaPorteAutotransporteIdentificacionVehicular").Exists())
            Create.Table("CartaPorteAutotransporteIdentificacionVehicular")
                .WithColumn("IdGuidIdentificacionVehicular").AsString(36).NotNullable().PrimaryKey()
                .WithColumn("ConfigVehicular").AsString(20).Nullable()
                .WithColumn("PlacaVM").AsString(20).Nullable()
                .WithColumn("AnioModeloVM").AsString(20).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidCartaPorteMercanciasAutotransporte").AsString(36).NotNullable().ForeignKey("FK_IdentificacionVehicular_Autotransporte", "CartaPorteMercanciasAutotransporte", "IdGuidCartaPorteMercanciasAutotransporte");
        }

        public override void Down()
        {
            Delete.Table("CartaPorteAutotransporteIdentificacionVehicular");
        }
    }
}
