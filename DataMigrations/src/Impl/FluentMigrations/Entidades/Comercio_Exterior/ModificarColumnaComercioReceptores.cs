/*
 * Widens the address columns of comercioReceptores on SQL Server only, to the same sizes migration
 * 89 gives them on Sqlite and Mysql, and narrows them back on rollback. Each column is handled in
 * its own block behind an existence check, so a column absent from the table is skipped rather
 * than failing the migration. For every column except calle, the column's default constraint is
 * deleted before the alter, since SQL Server rejects ALTER COLUMN on a column that a default
 * constraint depends on.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// FluentMigrator applies versions in ascending order, so this runs after 54 and 89 on upgrade
    /// and is undone before them on rollback.
    /// </summary>
    [Migration(97)]
    public class ModificarColumnaComercioReceptores : Migration
    {
        public override void Up()
        {
            if (Schema.Table("comercioReceptores").Column("calle").Exists())
            {
                // calle widens from 60 to 200 characters and stays NOT NULL; it is the only column
                // here altered without first deleting a default constraint.
                IfDatabase("SqlServer").Alter.Column("calle").OnTable("comercioReceptores").AsString(200).NotNullable();
            }

            if (Schema.Table("comercioReceptores").Column("numeroExterior").Exists())
            {
                // The constraint must be gone before the alter on the next line, so these two
                // statements cannot swap places.
                Delete.DefaultConstraint().OnTable("comercioReceptores").OnColumn("numeroExterior");
                // Example: numeroExterior widens from 10 to 60 characters and stays nullable, as
                // migration 54 created it.
                IfDatabase("SqlServer").Alter.Column("numeroExterior").OnTable("comercioReceptores").AsString(60).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("numeroInterior").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioReceptores").OnColumn("numeroInterior");
                IfDatabase("SqlServer").Alter.Column("numeroInterior").OnTable("comercioReceptores").AsString(60).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("colonia").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioReceptores").OnColumn("colonia");
                IfDatabase("SqlServer").Alter.Column("colonia").OnTable("comercioReceptores").AsString(150).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("localidad").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioReceptores").OnColumn("localidad");
                IfDatabase("SqlServer").Alter.Column("localidad").OnTable("comercioReceptores").AsString(150).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("referencia").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioReceptores").OnColumn("referencia");
                IfDatabase("SqlServer").Alter.Column("referencia").OnTable("comercioReceptores").AsString(300).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("codigoPostal").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioReceptores").OnColumn("codigoPostal");
                // codigoPostal widens from 6 to 15 characters and keeps NOT NULL, so no existing
                // row is affected by a nullability change.
                IfDatabase("SqlServer").Alter.Column("codigoPostal").OnTable("comercioReceptores").AsString(15).NotNullable();
            }
        }

        /// <summary>
        /// As in migration 89, rollback returns the column sizes to those of migration 54 and keeps
        /// the table and its data.
        /// </summary>
        public override void Down()
        {
            // Down only narrows widths; the default constraints deleted in Up are not recreated.
            // On SQL Server the narrowing fails if a stored value is longer than the restored
            // width, for example a 120-character calle against the limit of 60.
            if (Schema.Table("comercioReceptores").Column("calle").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("calle").OnTable("comercioReceptores").AsString(60).NotNullable();
            }
            if (Schema.Table("comercioReceptores").Column("numeroExterior").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("numeroExterior").OnTable("comercioReceptores").AsString(10).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("numeroInterior").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("numeroInterior").OnTable("comercioReceptores").AsString(10).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("colonia").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("colonia").OnTable("comercioReceptores").AsString(30).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("localidad").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("localidad").OnTable("comercioReceptores").AsString(50).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("referencia").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("referencia").OnTable("comercioReceptores").AsString(60).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("codigoPostal").Exists())
            {
                // Any postal code of 7 to 15 characters stored since version 97 stops this step
                // from returning the column to 6.
                IfDatabase("SqlServer").Alter.Column("codigoPostal").OnTable("comercioReceptores").AsString(6).NotNullable();
            }
        }
    }
}
