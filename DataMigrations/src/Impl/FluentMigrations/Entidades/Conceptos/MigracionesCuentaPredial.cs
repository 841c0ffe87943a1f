/*
 * Creates cuentapredial as migration 10 with a foreign key to Parte. Migration 132 then changes
 * its link column: it drops that foreign key and renames IdGuidParte to IdGuidConcepto, leaving
 * the column with no foreign key. Down of 132 renames the column back and restores the key to
 * Parte.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    [Migration(10)]
    public class CuentaPredial : Migration
    {
        public override void Up()
        {

            if (!Schema.Table("cuentapredial").Exists())
            {
                Create.Table("cuentapredial")
                    .WithColumn("IdCuentaPredial").AsInt32().NotNullable().Identity().PrimaryKey()
                    .WithColumn("Numero").AsString(21).NotNullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidParte").AsString(37).NotNullable()
                    .ForeignKey("Parte", "IdGuidParte");
            }
        }

        public override void Down()
        {
            Delete.Table("cuentapredial");
        }
    }

    [Migration(132)]
    public class AddColIdGuidConceptoCuentapredial : Migration
    {
        public override void Up()
        {
            // This name follows FluentMigrator's default pattern
            // FK_table_column_primaryTable_primaryColumn, which is the name migration 10 gave the
            // key. The key is dropped before the rename, while it still refers to IdGuidParte.
            if (Schema.Table("cuentapredial").Constraint("FK_cuentapredial_IdGuidParte_Parte_IdGuidParte").Exists())
            {
                Delete.ForeignKey("FK_cuentapredial_IdGuidParte_Parte_IdGuidParte").OnTable("cuentapredial");
            }

            if (Schema.Table("cuentapredial").Column("IdGuidParte").Exists())
            {
                Delete.DefaultConstraint().OnTable("cuentapredial").OnColumn("IdGuidParte");

                Rename.Column("IdGuidParte").OnTable("cuentapredial").To("IdGuidConcepto");
            }
        }

        public override void Down()
        {
            if (Schema.Table("cuentapredial").Column("IdGuidConcepto").Exists())
            {
                Rename.Column("IdGuidConcepto").OnTable("cuentapredial").To("IdGuidParte");
            }
            // The key is recreated only after the rename, because it needs the IdGuidParte column.
            // The check avoids creating it twice.
            if (!Schema.Table("cuentapredial").Constraint("FK_cuentapredial_IdGuidParte_Parte_IdGuidParte").Exists())
            {
                Create.ForeignKey("FK_cuentapredial_IdGuidParte_Parte_IdGuidParte")
                    .FromTable("cuentapredial").ForeignColumn("IdGuidParte")
                    .ToTable("Parte").PrimaryColumn("IdGuidParte");
            }
        }
    }
}
