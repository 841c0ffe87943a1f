/*
 * Creates the CartaPorteAutotransporteSeguros table, which holds insurer names, policy numbers and
 * a premium for an autotransport record. Each row is tied by a non-null foreign key to one
 * CartaPorteMercanciasAutotransporte row. Up runs only when the table is missing, so rerunning it
 * against a database that already has the table changes nothing, and Down drops the table.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
    /// <summary>
    /// The version fixes the run order; FluentMigrator applies migrations in ascending version, so
    /// the referenced CartaPorteMercanciasAutotransporte table must already exist by then.
    /// </summary>
    [Migration(1394697529, "Creamos la tabla de los seguros de autotransporte.")]
    public class CartaPorteAutotransporteSeguros: Migration
    {
        public override void Up()
        {
            // The existence check makes Up a no-op whenever the table was created earlier, even if
            // its columns differ from the ones declared below.
            if (!Schema.Table("CartaPorteAutotransporteSeguros").Exists())
            {

                Create.Table("CartaPorteAutotransporteSeguros")
                    .WithColumn("IdGuidCartaPorteAutotransporteSeguros").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("AseguraRespCivil").AsString(60).Nullable()
                    .WithColumn("PolizaRespCivil").AsString(50).Nullable()
                    .WithColumn("AseguraMedAmbiente").AsString(60).Nullable()
                    .WithColumn("PolizaMedAmbiente").AsString(50).Nullable()
                    .WithColumn("AseguraCarga").AsString(50).Nullable()
                    .WithColumn("PolizaCarga").AsString(50).Nullable()
                    .WithColumn("PrimaSeguro").AsString(20).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidCartaPorteMercanciasAutotransporte").AsString(36).NotNullable()
                    .ForeignKey("FK_Seguros_Autotransporte", "CartaPorteMercanciasAutotransporte", "IdGuidCartaPorteMercanciasAutotransporte");
            }

        }



        public override void Down()
        {
            // Dropping this child table leaves CartaPorteMercanciasAutotransporte untouched, since
            // the foreign key is declared on this table.
            Delete.Table("CartaPorteAutotransporteSeguros");
        }
    }
}
