/*
 * Widens seven text columns of comercioEmisores on SQLite and MySQL in Up and narrows them back in
 * Down. Version 96 above does the same resize on SQL Server with identical target sizes. Up and
 * Down share one shape: for each column, an existence check gates a pair of alters, one per
 * database type. The two methods must therefore be edited together and keep the same column list
 * and order. Nothing is added, dropped or renamed, only resized.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// Version 88 runs after 53, so the table and columns it widens already exist unless they were
    /// removed by hand.
    /// </summary>
    [Migration(88)]
    public class ModificarColumnasComercioEmisores : Migration
    {
        /// <summary>
        /// The existence checks run when Up is called, before any alter here has been applied.
        /// Because these alters only resize, each check still sees the column as it was.
        /// </summary>
        public override void Up()
        {
            // Each column is checked on its own, so a missing column skips only its own alter
            // rather than failing the step.
            if (Schema.Table("comercioEmisores").Column("calle").Exists())
            {
                // Only SQLite and MySQL are altered here; on any other database these statements
                // are skipped and the columns keep their old sizes.
                IfDatabase("Sqlite").Alter.Column("calle").OnTable("comercioEmisores")
                    .AsString(200).NotNullable();

                // The MySQL alter replaces the whole column definition, so nullability is restated
                // on every alter. The NotNullable call is what keeps calle NOT NULL after the
                // resize.
                IfDatabase("Mysql").Alter.Column("calle").OnTable("comercioEmisores")
                   .AsString(200).NotNullable();
            }
            // numeroExterior grows from 10 to 60 characters and stays nullable, so existing rows
            // need no default or backfill.
            if (Schema.Table("comercioEmisores").Column("numeroExterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroExterior").OnTable("comercioEmisores")
                    .AsString(60).Nullable();

                IfDatabase("Mysql").Alter.Column("numeroExterior").OnTable("comercioEmisores")
                   .AsString(60).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroInterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroInterior").OnTable("comercioEmisores")
                    .AsString(60).Nullable();

                IfDatabase("Mysql").Alter.Column("numeroInterior").OnTable("comercioEmisores")
                   .AsString(60).Nullable();
            }
            // colonia grows from 30 to 150 characters, fivefold, while localidad below goes from
            // 50 to the same 150. The two end at one width even though they started apart.
            if (Schema.Table("comercioEmisores").Column("colonia").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("colonia").OnTable("comercioEmisores")
                    .AsString(150).Nullable();

                IfDatabase("Mysql").Alter.Column("colonia").OnTable("comercioEmisores")
                   .AsString(150).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("localidad").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("localidad").OnTable("comercioEmisores")
                    .AsString(150).Nullable();

                IfDatabase("Mysql").Alter.Column("localidad").OnTable("comercioEmisores")
                   .AsString(150).Nullable();
            }
            // referencia gets the largest target here, 300 characters, up from 60.
            if (Schema.Table("comercioEmisores").Column("referencia").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("referencia").OnTable("comercioEmisores")
                    .AsString(300).Nullable();

                IfDatabase("Mysql").Alter.Column("referencia").OnTable("comercioEmisores")
                   .AsString(300).Nullable();
            }
            // codigoPostal grows from 6 to 15 characters and stays NOT NULL, so existing rows need
            // no value filled in.
            if (Schema.Table("comercioEmisores").Column("codigoPostal").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("codigoPostal").OnTable("comercioEmisores")
                    .AsString(15).NotNullable();

                IfDatabase("Mysql").Alter.Column("codigoPostal").OnTable("comercioEmisores")
                   .AsString(15).NotNullable();
            }

        }

        /// <summary>
        /// Down returns the seven columns to the sizes migration 53 gave them; the table and its
        /// data are left in place.
        /// </summary>
        public override void Down()
        {
            // Down keeps Up's column order and existence guards, so a column missing at rollback
            // is skipped just as it was on the way up.
            if (Schema.Table("comercioEmisores").Column("calle").Exists())
            {
                // Narrowing calle from 200 back to 60 characters requires every stored value to
                // fit in 60. Longer values conflict with the new size, and MySQL rejects or
                // truncates them depending on its SQL mode.
                IfDatabase("Sqlite").Alter.Column("calle").OnTable("comercioEmisores")
                    .AsString(60).NotNullable();

                IfDatabase("Mysql").Alter.Column("calle").OnTable("comercioEmisores")
                   .AsString(60).NotNullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroExterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroExterior").OnTable("comercioEmisores")
                    .AsString(10).Nullable();

                IfDatabase("Mysql").Alter.Column("numeroExterior").OnTable("comercioEmisores")
                   .AsString(10).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroInterior").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("numeroInterior").OnTable("comercioEmisores")
                    .AsString(10).Nullable();

                IfDatabase("Mysql").Alter.Column("numeroInterior").OnTable("comercioEmisores")
                   .AsString(10).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("colonia").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("colonia").OnTable("comercioEmisores")
                    .AsString(30).Nullable();

                IfDatabase("Mysql").Alter.Column("colonia").OnTable("comercioEmisores")
                   .AsString(30).Nullable();
            }
            // localidad drops from 150 to 50 characters, the smallest cut of any nullable column
            // here. Values of 51 to 150 characters stored after Up no longer fit.
            if (Schema.Table("comercioEmisores").Column("localidad").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("localidad").OnTable("comercioEmisores")
                    .AsString(50).Nullable();

                IfDatabase("Mysql").Alter.Column("localidad").OnTable("comercioEmisores")
                   .AsString(50).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("referencia").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("referencia").OnTable("comercioEmisores")
                    .AsString(60).Nullable();

                IfDatabase("Mysql").Alter.Column("referencia").OnTable("comercioEmisores")
                   .AsString(60).Nullable();
            }
            // codigoPostal returns to 6 characters, so any stored value longer than that, for
            // example a 10-character code, must be shortened before rolling back.
            if (Schema.Table("comercioEmisores").Column("codigoPostal").Exists())
            {
                IfDatabase("Sqlite").Alter.Column("codigoPostal").OnTable("comercioEmisores")
                    .AsString(6).NotNullable();

                IfDatabase("Mysql").Alter.Column("codigoPostal").OnTable("comercioEmisores")
                   .AsString(6).NotNullable();
            }
        }
    }
}
