/*
 * Creates the maritime-transport table when the migration runner applies this version, and drops
 * it on rollback. The table holds vessel, insurer, permit and voyage data for a goods record. Up
 * creates it only when it is missing, and its foreign key ties every row to a CartaPorteMercancias
 * row, so that table must already exist.
 */
using FluentMigrator;
using FluentMigrator.Runner;
using FluentMigrator.Runner.Conventions;
using FluentMigrator.Runner.VersionTableInfo;
using Microsoft.Extensions.DependencyInjection;
using System;
using Common.Enumerados;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Carta_Porte
{
     /// <summary>
     /// The runner applies migrations in order of this version constant, so it must come after the
     /// migration that creates CartaPorteMercancias.
     /// </summary>
     [Migration(ConstantesMigraciones.CARTAPORTEMERCANCIASTRANSPORTEMARITIMO)]
    public class CartaPorteMercanciasTransporteMaritimo : Migration
    {
        public override void Up()
        {
            if (Schema.Table("CartaPorteMercanciasTransporteMaritimo").Exists() == false)
            {


                // Eslora, Manga, Calado and UnidadesDeArqBruto use decimal(15, 6), which allows up
                // to nine digits before the point and six after, so 123456789.123456 fits but
                // 1000000000 does not. Only the key, UUID and the parent link are required.
                Create.Table("CartaPorteMercanciasTransporteMaritimo")
                    .WithColumn("IdGuidMercanciasTransporteMaritimo").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("PermSCT").AsString(20).Nullable()
                    .WithColumn("NumPermisoSCT").AsString(50).Nullable()
                    .WithColumn("NombreAseg").AsString(70).Nullable()
                    .WithColumn("NumPolizaSeguro").AsString(50).Nullable()
                    .WithColumn("TipoEmbarcacion").AsString(20).Nullable()
                    .WithColumn("Matricula").AsString(40).Nullable()

                    .WithColumn("NumeroOMI").AsString(20).Nullable()
                    .WithColumn("AnioEmbarcacion").AsString(20).Nullable()
                    .WithColumn("NombreEmbarc").AsString(60).Nullable()

                    .WithColumn("NacionalidadEmbarc").AsString(20).Nullable()
                    .WithColumn("UnidadesDeArqBruto").AsDecimal(15, 6).Nullable()
                    .WithColumn("TipoCarga").AsString(20).Nullable()

                    .WithColumn("NumCertITC").AsString(40).Nullable()
                    .WithColumn("Eslora").AsDecimal(15, 6).Nullable()
                    .WithColumn("Manga").AsDecimal(15, 6).Nullable()

                    .WithColumn("Calado").AsDecimal(15, 6).Nullable()
                    .WithColumn("LineaNaviera").AsString(70).Nullable()
                    .WithColumn("NombreAgenteNaviero").AsString(200).Nullable()

                    .WithColumn("NumAutorizacionNaviero").AsString(20).Nullable()
                    .WithColumn("NumViaje").AsString(50).Nullable()
                    .WithColumn("NumConocEmbarc").AsString(50).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()

                    .WithColumn("procedencia").AsString(2).Nullable()

                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable()
                    .ForeignKey("FK_Maritimo_Mercancias_CartaPorteMercancias", "CartaPorteMercancias", "IdGuidCartaPorteMercancias")


                ;


            }
        }

        public override void Down()
        {
            // This runs without the existence check that Up uses, so it drops a table that Up may
            // not have created.
            Delete.Table("CartaPorteMercanciasTransporteMaritimo");
        }

    }
}
