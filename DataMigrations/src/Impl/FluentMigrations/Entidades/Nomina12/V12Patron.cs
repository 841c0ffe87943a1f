/*
 * Creates the V12Patron table, keyed by string IdGuidPatron, whose IdGuidNomina column carries a
 * foreign key to V12Nominas, so that table must already exist when Up runs.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(19)]
    public class V12Patron : Migration
    {
        public override void Up()
        {
            // When the table already exists, Up does nothing and leaves its columns unchanged.
            if (!this.Schema.Table("V12Patron").Exists())
            {
                this.Create
                    .Table("V12Patron")
                    .WithColumn("IdGuidPatron").AsString(37).PrimaryKey().NotNullable()
                    .WithColumn("Curp").AsString(18).Nullable()
                    .WithColumn("RegistroPatronal").AsString(20).Nullable()
                    .WithColumn("RFCPatronOrigen").AsString(13).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidNomina").AsString(37).NotNullable()
                    .ForeignKey("V12Nominas", "IdGuidNomina");
            }
        }

        public override void Down()
        {
            // Dropping the table also discards every row it holds.
            this.Delete.Table("V12Patron");
        }
    }

}
