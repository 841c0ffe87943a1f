/*
 * Migration 62 creates the Autenticacion table and Down drops it. Rows are keyed by an
 * auto-incrementing integer and hold an RFC, an optional password and token, and an authentication
 * timestamp.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Auth
{
    [Migration(62)]
    public class Autenticacion : Migration
    {
        public override void Up()
        {
            // Token is given int.MaxValue as its length, unlike the fixed widths of the other
            // string columns.
            if (!Schema.Table("Autenticacion").Exists())
            {
                Create.Table("Autenticacion")
                    .WithColumn("IdAutenticacion").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("RFC").AsString(100).NotNullable()
                    .WithColumn("Password").AsString(500).Nullable()
                    .WithColumn("Token").AsString(int.MaxValue).Nullable()
                    .WithColumn("FechaAutenticacion").AsDateTime().NotNullable();
            }
        }

        public override void Down()
        {
            Delete.Table("Autenticacion");
        }
    }
}
