/*
 * Widens the address columns of comercioReceptores on Sqlite and Mysql and restores the widths of
 * migration 54 on rollback, with migration 97 doing the same work for SQL Server. Each column sits
 * in its own block guarded by a check that the column exists, and inside the block an identical
 * alter is issued once per database name, so only the statement for the provider running the
 * migration takes effect. Every alter restates the nullability migration 54 set, so no column
 * moves between NULL and NOT NULL in either direction. No default constraints are touched here.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// Version 89 falls between the table's creation at 54 and the SQL Server alters at 97 in the
    /// ascending order FluentMigrator uses.
    /// </summary>
    [Migration(89)]
    public class ModificarColumnasComercioReceptores : Migration
    {
        public override void Up()
        {
            // Each check covers only its own column, so if some columns are missing from the
            // table, the remaining ones are still altered.
            if (Schema.Table("comercioReceptores").Column("calle").Exists())
            {
                // Example: calle widens from 60 to 200 characters and keeps NOT NULL; the Mysql
                // line below differs only in the database it targets.
                IfDatabase("Sqlite").Alter.Column("calle").OnTable("comercioReceptores").AsString(200).NotNullable();
                IfDatabase("Mysql").Alter.Column("calle").OnTable("comercioReceptores").AsString(200).NotNullable();
            }
            if (Schema.Table("comercioReceptores").Column("numeroExterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroExterior").OnTable("comercioReceptores").AsString(60).Nullable();
                IfDatabase("Mysql").Alter.Column("numeroExterior").OnTable("comercioReceptores").AsString(60).Nullable();
            }  
            if (Schema.Table("comercioReceptores").Column("numeroInterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroInterior").OnTable("comercioReceptores").AsString(60).Nullable();
                IfDatabase("Mysql").Alter.Column("numeroInterior").OnTable("comercioReceptores").AsString(60).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("colonia").Exists())
            {
                // colonia grows fivefold, from 30 to 150 characters, and stays nullable.
                IfDatabase("Sqlite").Alter.Column("colonia").OnTable("comercioReceptores").AsString(150).Nullable();
                IfDatabase("Mysql").Alter.Column("colonia").OnTable("comercioReceptores").AsString(150).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("localidad").Exists())
            {
                // localidad goes from 50 to 150 characters, the same width colonia receives.
                IfDatabase("Sqlite").Alter.Column("localidad").OnTable("comercioReceptores").AsString(150).Nullable();
                IfDatabase("Mysql").Alter.Column("localidad").OnTable("comercioReceptores").AsString(150).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("referencia").Exists())
            {
                // referencia goes from 60 to 300 characters, the widest of these columns.
                IfDatabase("Sqlite").Alter.Column("referencia").OnTable("comercioReceptores").AsString(300).Nullable();
                IfDatabase("Mysql").Alter.Column("referencia").OnTable("comercioReceptores").AsString(300).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("codigoPostal").Exists())
            {
                // codigoPostal goes from 6 to 15 characters and stays NOT NULL.
                IfDatabase("Sqlite").Alter.Column("codigoPostal").OnTable("comercioReceptores").AsString(15).NotNullable();
                IfDatabase("Mysql").Alter.Column("codigoPostal").OnTable("comercioReceptores").AsString(15).NotNullable();
            }
        }

        /// <summary>
        /// Rolling back returns the columns to the widths migration 54 gave them; the table and its
        /// rows stay.
        /// </summary>
        public override void Down()
        {
            // The widths restored here equal those created by migration 54, so rolling back and
            // then running Up again yields the same column definitions. On Mysql a stored value
            // longer than the restored width can make the narrowing fail or be cut, depending on
            // the server's SQL mode; Sqlite itself does not enforce declared string lengths.
            if (Schema.Table("comercioReceptores").Column("calle").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("calle").OnTable("comercioReceptores").AsString(60).NotNullable();
                IfDatabase("Mysql").Alter.Column("calle").OnTable("comercioReceptores").AsString(60).NotNullable();
            }
            if (Schema.Table("comercioReceptores").Column("numeroExterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroExterior").OnTable("comercioReceptores").AsString(10).Nullable();
                IfDatabase("Mysql").Alter.Column("numeroExterior").OnTable("comercioReceptores").AsString(10).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("numeroInterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroInterior").OnTable("comercioReceptores").AsString(10).Nullable();
                IfDatabase("Mysql").Alter.Column("numeroInterior").OnTable("comercioReceptores").AsString(10).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("colonia").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("colonia").OnTable("comercioReceptores").AsString(30).Nullable();
                IfDatabase("Mysql").Alter.Column("colonia").OnTable("comercioReceptores").AsString(30).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("localidad").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("localidad").OnTable("comercioReceptores").AsString(50).Nullable();
                IfDatabase("Mysql").Alter.Column("localidad").OnTable("comercioReceptores").AsString(50).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("referencia").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("referencia").OnTable("comercioReceptores").AsString(60).Nullable();
                IfDatabase("Mysql").Alter.Column("referencia").OnTable("comercioReceptores").AsString(60).Nullable();
            }
            if (Schema.Table("comercioReceptores").Column("codigoPostal").Exists())
            {
                // codigoPostal narrows from 15 back to 6 characters while keeping NOT NULL.
                IfDatabase("Sqlite").Alter.Column("codigoPostal").OnTable("comercioReceptores").AsString(6).NotNullable();
                IfDatabase("Mysql").Alter.Column("codigoPostal").OnTable("comercioReceptores").AsString(6).NotNullable();
            }
        }
    }
}
