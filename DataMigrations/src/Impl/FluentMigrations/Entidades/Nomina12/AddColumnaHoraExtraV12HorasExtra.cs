/*
 * Adds a nullable HoraExtra string column of up to 10 characters to V12HorasExtra as migration
 * 136, which runs after migration 24 creates that table; Down drops the column again.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12;

[Migration(136)]
    public class AddColumnaHoraExtraV12HorasExtra : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V12HorasExtra").Column("HoraExtra").Exists())
            {
                Alter.Table("V12HorasExtra")
                .AddColumn("HoraExtra")
                .AsString(10)
                .Nullable();
            }
        }

        public override void Down()
        {
            Delete.Column("HoraExtra").FromTable("V12HorasExtra");
        }
    }
