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
     /// The version constant fixes this migration's place in the run order and must stay unique.
     /// </summary>
     [Migration(ConstantesMigraciones.CARTAPORTEFIGURATRANSPORTETIPOSFIGURADOMICILIO)]
    public class CartaPorteTiposFiguraDomicilio : Migration
    {
        public override void Up()
        {
            // Creation happens only when the table is absent, so repeated runs leave an existing
            // table untouched.
            if (Schema.Table("CartaPorteTiposFiguraDomicilio").Exists() == false)
            {


                // No primary key is declared, so the schema does not reject duplicate address
                // rows. Every row must supply calle, estado, pais, codigoPostal and UUID. The
                // foreign key points at CartaPorteFiguraTransporteTiposFigura's key, so that table must exist
                // before this runs, and each row's link value must match one of its rows.
                Create.Table("CartaPorteTiposFiguraDomicilio")
                    .WithColumn("calle").AsString(60).NotNullable()
                    .WithColumn("numeroExterior").AsString(10).Nullable()
                    .WithColumn("numeroInterior").AsString(10).Nullable()

                    .WithColumn("colonia").AsString(30).Nullable()
                    .WithColumn("localidad").AsString(50).Nullable()
                    .WithColumn("referencia").AsString(60).Nullable()

                    .WithColumn("municipio").AsString(500).Nullable()
                    .WithColumn("estado").AsString(40).NotNullable()
                    .WithColumn("pais").AsString(30).NotNullable()

                    .WithColumn("codigoPostal").AsString(15).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()

                    .WithColumn("IdGuidCartaPorteFiguraTransporteTiposFigura").AsString(36).NotNullable()
                    .ForeignKey("FK_Domicilio_FiguraTransporte", "CartaPorteFiguraTransporteTiposFigura", "IdGuidCartaPorteFiguraTransporteTiposFigura")


                ;


            }
        }

        public override void Down()
        {
            // The table is dropped unconditionally, even when Up created nothing.
            Delete.Table("CartaPorteTiposFiguraDomicilio");
        }

    }
}
