/*
 * FluentMigrator migration 138 creates the Retencion table and drops it on rollback. Up creates
 * the table only when no table of that name already exists. UUID is the only required column and
 * serves as the primary key; every other column is nullable.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
    /// <summary>
    /// FluentMigrator runs migrations in ascending order of this number and records each applied
    /// one in its version table, so the number must stay unique among the project's migrations.
    /// </summary>
    [Migration(138)]
    public class retenciones : Migration
    {
        public override void Up()
        {
            // If Retencion already exists, Up does nothing, and the existing table's columns are
            // left as they are even if they differ from the definition below.
            if (Schema.Table("Retencion").Exists() == false)
            {
                // The 36-character UUID fits a hyphenated GUID string (8+4+4+4+12 hex digits plus
                // 4 hyphens). Each AsDecimal(15, 6) column stores 15 significant digits with 6
                // after the point, so it holds up to 9 integer digits, e.g. 123456789.123456.
                Create.Table("Retencion")
                    .WithColumn("UUID").AsString(36).NotNullable().PrimaryKey()
                    .WithColumn("Version").AsString(3).Nullable()
                    .WithColumn("TipoDato").AsString(1).Nullable() 
                    .WithColumn("Movimiento").AsString(50).Nullable() 
                    .WithColumn("RFC_Emisor").AsString(13).Nullable()
                    .WithColumn("RazonSocialEmisor").AsCustom("Varchar(5000)").Nullable()
                    .WithColumn("RFC_Receptor").AsString(13).Nullable()
                    .WithColumn("RazonSocialReceptor").AsCustom("Varchar(5000)").Nullable()
                    .WithColumn("PacCertificador").AsString(13).Nullable()
                    .WithColumn("FechaEmision").AsDateTime().Nullable()
                    .WithColumn("FechaCertificacion").AsDateTime().Nullable()
                    .WithColumn("FechaCancelacion").AsString(50).Nullable()
                    .WithColumn("Tipo").AsString(15).Nullable() 
                    .WithColumn("Serie").AsString(25).Nullable() 
                    .WithColumn("Folio").AsString(40).Nullable()
                    .WithColumn("Estatus").AsString(30).Nullable() 
                    .WithColumn("LugarExpedicion").AsString(5000).Nullable()
                    .WithColumn("Subtotal").AsDecimal(15, 6).Nullable()
                    .WithColumn("URL").AsString(300).Nullable()
                    .WithColumn("PathFull").AsString(500).Nullable()
                    .WithColumn("Descuento").AsDecimal(15, 6).Nullable()
                    .WithColumn("Total").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontoTotalOperacion").AsDecimal(15, 6).Nullable() 
                    .WithColumn("MontoTotalGravado").AsDecimal(15, 6).Nullable() 
                    .WithColumn("MontoTotalExento").AsDecimal(15, 6).Nullable() 
                    .WithColumn("MontoTotalRetenido").AsDecimal(15, 6).Nullable() 
                    .WithColumn("UtilidadBimestral").AsDecimal(15, 6).Nullable()
                    .WithColumn("ISRCorrespondiente").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalTrasladado").AsDecimal(15, 6).Nullable()
                    .WithColumn("CveRetenc").AsString(10).Nullable()
                    .WithColumn("NoCertificado").AsString(50).Nullable()
                    .WithColumn("Certificado").AsString(int.MaxValue).Nullable()
                    .WithColumn("Sello").AsString(int.MaxValue).Nullable()
                    .WithColumn("DescRetenc").AsString(10).Nullable()
                    .WithColumn("Nacionalidad").AsString(30).Nullable()
                    .WithColumn("Curp").AsString(30).Nullable()
                    .WithColumn("MesIni").AsString(13).Nullable()
                    .WithColumn("MesFin").AsString(10).Nullable()
                    .WithColumn("Ejercicio").AsString(5).Nullable()
                    .WithColumn("IndexImagen").AsString(2).Nullable() 
                    .WithColumn("Path").AsString(500).Nullable() 
                    .WithColumn("FechaProcesado").AsDateTime().Nullable()
                    ;
            }
        }

        /// <summary>
        /// Down drops the table whether or not Up created it, so rolling back past 138 also removes
        /// a table that existed beforehand, along with its rows.
        /// </summary>
        public override void Down()
        {
            Delete.Table("Retencion");
        }
    }
}
