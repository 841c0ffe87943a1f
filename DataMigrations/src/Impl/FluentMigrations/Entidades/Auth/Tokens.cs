/*
 * Migration 63 creates the Tokens table and Down drops it. Each row holds an access token, an
 * optional refresh token, creation and expiry times and the Autenticacion row it belongs to.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Auth
{
    [Migration(63)]
    public class Tokens : Migration
    {
        public override void Up()
        {
            // Version 63 runs after 62 and rolls back before it, so the referenced Autenticacion
            // table exists whenever this foreign key does.
            if (!Schema.Table("Tokens").Exists())
            {
                Create.Table("Tokens")
                    .WithColumn("IdToken").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("Token").AsString(5000).NotNullable()
                    .WithColumn("TokenRefresh").AsString(5000).Nullable()
                    .WithColumn("FechaCreacion").AsDateTime().NotNullable()
                    .WithColumn("FechaExpiracion").AsDateTime().NotNullable()
                    .WithColumn("IdAutenticacion").AsInt32().NotNullable()
                    .ForeignKey("Autenticacion", "IdAutenticacion")
                    ;
            }
        }

        public override void Down()
        {
            Delete.Table("Tokens");
        }
    }
}
