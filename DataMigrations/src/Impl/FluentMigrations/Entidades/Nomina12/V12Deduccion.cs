/*
 * Creates V12Deduccion, one row per deduction line, with each row pointing through
 * IdGuidDeducciones at its parent row in V12Deducciones, and drops the table on rollback.
 */
using FluentMigrator;
using FluentMigrator.Runner.Announcers;
using FluentMigrator.Runner.Initialization;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    /// <summary>
    /// Version 16 is higher than the 14 of V12Deducciones, so the parent table is created first and
    /// the foreign key below can reference it.
    /// </summary>
    [Migration(16)]
    public class V12Deduccion : Migration
    {
        public override void Up()
        {
            if(!Schema.Table("V12Deduccion").Exists())
            {
                // idDeduccion is an identity key that the database fills in, while inserts must
                // supply every other non-nullable column.
                Create.Table("V12Deduccion")
                    .WithColumn("idDeduccion").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("TipoDeduccion").AsString(10).NotNullable()
                    .WithColumn("Clave").AsString(10).NotNullable()
                    .WithColumn("Concepto").AsString(100).NotNullable()
                    .WithColumn("Importe").AsDecimal(15,6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidDeducciones").AsString(37).NotNullable()
                    .ForeignKey("Fk_V12Deduccion_IdGuidDeducciones", "V12Deducciones", "IdGuidDeducciones")
                    ;
            }
        }

        public override void Down()
        {
            Delete.Table("V12Deduccion");
        }
    }
}
