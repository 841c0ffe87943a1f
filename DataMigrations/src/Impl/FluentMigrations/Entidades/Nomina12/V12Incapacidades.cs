/*
 * Creates the table of disability entries for a payroll, with each row tied by IdGuidNomina to a
 * row of V12Nominas. As version 18 it runs after version 12 creates that parent table, so the
 * foreign key can be built.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{

    [Migration(18)]
    public class V12Incapacidades : Migration
    {
        public override void Up()
        {
            // When the table already exists, Up does nothing and the runner still records version
            // 18 as applied, so the existing columns are left as they are.
            if (!Schema.Table("V12Incapacidades").Exists())
            {
                Create.Table("V12Incapacidades")
                    .WithColumn("IdIncapacidad").AsInt32().NotNullable().Identity().PrimaryKey()
                   
                    .WithColumn("DiasIncapacidad").AsString(10).NotNullable()
                    .WithColumn("TipoIncapacidad").AsString(10).NotNullable()
                    .WithColumn("ImporteMonetario").AsDecimal(15, 6).NotNullable()

                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()                   
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable()

                    .ForeignKey("V12Nominas", "IdGuidNomina");
                   
                    
            }
        }

        /// <summary>
        /// The table is dropped with every row it holds.
        /// </summary>
        public override void Down()
        {
            Delete.Table("V12Incapacidades");
        }
    }
}
