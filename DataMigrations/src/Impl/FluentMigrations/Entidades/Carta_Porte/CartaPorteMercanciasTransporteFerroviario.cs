/*
 * Creates the rail-transport table for a goods record when the migration runner applies this
 * version, and drops it again on rollback. Up creates the table only if it is missing, while Down
 * deletes it without checking.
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
     [Migration(ConstantesMigraciones.CARTAPORTEMERCANCIASTRANSPORTEFERROVIARIO)]
    public class CartaPorteMercanciasTransporteFerroviario : Migration
    {
        public override void Up()
        {
            // The existence check turns Up into a no-op on a database that already has the table,
            // so applying this version there does not fail.
            if (Schema.Table("CartaPorteMercanciasTransporteFerroviario").Exists() == false)
            {


                // The foreign key needs CartaPorteMercancias to exist first, and each row's
                // IdGuidCartaPorteMercancias must match one of that table's keys.
                Create.Table("CartaPorteMercanciasTransporteFerroviario")
                    .WithColumn("IdGuidTransporteFerroviario").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("TipoDeServicio").AsString(20).Nullable()
                    .WithColumn("TipoDeTrafico").AsString(20).Nullable()
                    .WithColumn("NombreAseg").AsString(70).Nullable()
                    .WithColumn("NumPolizaSeguro").AsString(50).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()

                    .WithColumn("procedencia").AsString(2).Nullable()

                    .WithColumn("IdGuidCartaPorteMercancias").AsString(36).NotNullable()
                    .ForeignKey("FK_Ferroviario_CartaPorteMercancias", "CartaPorteMercancias", "IdGuidCartaPorteMercancias")


                ;


            }
        }

        public override void Down()
        {
            // This drops the table even when Up found it already present and created nothing.
            Delete.Table("CartaPorteMercanciasTransporteFerroviario");
        }

    }
}
