/*
 * Creates the Aerolineas table when migration 102 runs up and drops it when it runs down. Each row
 * is keyed by a 37-character string and holds a version code, a TUA decimal, a UUID and an
 * optional Procedencia.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Aerolinea
{
    [Migration(102)]
    public class Aerolineas : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("Aerolineas").Exists())
            {
                Create.Table("Aerolineas")
                    .WithColumn("IdGuidAerolinea").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("Version").AsString(5).NotNullable()
                    .WithColumn("TUA").AsDecimal(15, 6).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                ;
            }
            
        }

        public override void Down()
        {
            Delete.Table("Aerolineas");
        }
    }
}
