/*
 * Adds six decimal amount columns and three short text columns to Retencion, guarded by a check on
 * the six amount names; Down drops all nine.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    /// <summary>
    /// Version 146 puts this after 140, which also alters Retencion.
    /// </summary>
    [Migration(146, TransactionBehavior.Default)]
    public class AddColumnasTotalesRetencion : Migration
    {
        public override void Up()
        {
            // Up adds the columns only if none of the six checked names is found; any match skips
            // the whole Alter, including MesIni, MesFin and Ejercicio.
            if (!Schema.Table("Retencion").Column("MontototalOperacion").Exists() 
                && !Schema.Table("Retencion").Column("MontoTotalGravado").Exists() 
                && !Schema.Table("Retencion").Column("MontoTotalExento").Exists()
                && !Schema.Table("Retencion").Column("MontoTotalRetenido").Exists()
                && !Schema.Table("Retencion").Column("UtilidadBimestral").Exists()
                && !Schema.Table("Retencion").Column("ISRCorrespondiente").Exists())
            {
                Alter.Table("Retencion")
                   .AddColumn("MontoTotalOperacion").AsDecimal(15,6).Nullable()
                   .AddColumn("MontoTotalGravado").AsDecimal(15,6).Nullable()
                   .AddColumn("MontoTotalExento").AsDecimal(15,6).Nullable()
                   .AddColumn("MontoTotalRetenido").AsDecimal(15,6).Nullable()
                   .AddColumn("UtilidadBimestral").AsDecimal(15,6).Nullable()
                   .AddColumn("ISRCorrespondiente").AsDecimal(15,6).Nullable()
                   .AddColumn("MesIni").AsString(13).Nullable()
                   .AddColumn("MesFin").AsString(10).Nullable()
                   .AddColumn("Ejercicio").AsString(5).Nullable();
            }
        }

        public override void Down()
        {
            // Down does not repeat the existence check, so it expects all nine columns to be
            // present.
            Delete.Column("MontoTotalOperacion")
                .Column("MontoTotalGravado")
                .Column("MontoTotalExento")
                .Column("MontoTotalRetenido")
                .Column("UtilidadBimestral")
                .Column("ISRCorrespondiente")
                .Column("MesIni")
                .Column("MesFin")
                .Column("Ejercicio")
                .FromTable("Retencion");
        }
    }
}
