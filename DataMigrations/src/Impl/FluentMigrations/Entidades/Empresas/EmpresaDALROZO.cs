/*
 * Migration version 75 creates the EmpresaDALROZO table, with an identity primary key and string
 * columns, and its rollback drops that table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Empresas
{
    [Migration(75)]
    public class EmpresaDALROZO : Migration
    {
        public override void Up()
        {
            // Creation is skipped when the table already exists, so an existing table keeps
            // whatever columns it already has.
            if (!Schema.Table("EmpresaDALROZO").Exists())
            {
                Create.Table("EmpresaDALROZO")
                   .WithColumn("IdEmpresaDALROZO").AsInt32().NotNullable().Identity().PrimaryKey() //ok
                   .WithColumn("RFC").AsString(13).NotNullable()
                   .WithColumn("Password").AsString(100).NotNullable()
                   .WithColumn("RazonSocial").AsString(500).NotNullable()
                   .WithColumn("Procedencia").AsString(2).Nullable();
            }
        }

        public override void Down()
        {
            Delete.Table("EmpresaDALROZO");
        }
    }
}
