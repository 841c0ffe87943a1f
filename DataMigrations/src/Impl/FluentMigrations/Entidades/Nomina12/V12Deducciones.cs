/*
 * Creates the V12Deducciones parent table, keyed by the string IdGuidDeducciones that V12Deduccion
 * rows point back to, and ties it to V12Nominas through IdGuidNomina.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(14)]
    public class V12Deducciones : Migration
    {
        public override void Up()
        {
            if(!Schema.Table("V12Deducciones").Exists())
            {
                // The key is not an identity column, so inserts must supply IdGuidDeducciones
                // themselves. The foreign key is given no explicit name, so FluentMigrator
                // generates one.
                Create.Table("V12Deducciones")
                    .WithColumn("IdGuidDeducciones").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("TotalOtrasDeducciones").AsDecimal(15,6).Nullable()
                    .WithColumn("TotalImpuestosRetenidos").AsDecimal(15,6).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable()
                    .ForeignKey("V12Nominas","IdGuidNomina")
                    ;

            }
        }

        public override void Down()
        {
            Delete.Table("V12Deducciones");
        }
    }
}
