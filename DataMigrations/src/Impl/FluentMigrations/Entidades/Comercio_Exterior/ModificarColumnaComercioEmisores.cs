/*
 * Widens the address columns of comercioEmisores on SQL Server and narrows them back on rollback.
 * Up checks each column against the live schema, so a column missing from the table is skipped
 * rather than failing. Before altering each nullable column and codigoPostal, it drops the
 * column's default constraint. The Delete.DefaultConstraint calls sit outside IfDatabase and so
 * are issued for any provider, while the alters run only on SQL Server.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comercio_Exterior
{
    /// <summary>
    /// Version 96 is higher than the 53 that creates the table, so the runner applies this step
    /// after the table exists.
    /// </summary>
    [Migration(96)]
    public class ModificarColumnaComercioEmisores : Migration
    {
        public override void Up()
        {
            // calle goes from 60 to 200 characters and stays NOT NULL; unlike the columns below,
            // no default constraint is removed first.
            if (Schema.Table("comercioEmisores").Column("calle").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("calle").OnTable("comercioEmisores")
                    .AsString(200).NotNullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroExterior").Exists())
            {
                // SQL Server rejects ALTER COLUMN on a column that a default constraint depends
                // on, so the constraint is dropped before the resize. The constraint is not
                // recreated afterwards.
                Delete.DefaultConstraint().OnTable("comercioEmisores").OnColumn("numeroExterior");

                // numeroExterior grows from 10 to 60 characters and stays nullable.
                IfDatabase("SqlServer").Alter.Column("numeroExterior").OnTable("comercioEmisores")
                    .AsString(60).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroInterior").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioEmisores").OnColumn("numeroInterior");

                // numeroInterior grows from 10 to 60 characters, the same as numeroExterior.
                IfDatabase("SqlServer").Alter.Column("numeroInterior").OnTable("comercioEmisores")
                    .AsString(60).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("colonia").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioEmisores").OnColumn("colonia");

                // colonia grows from 30 to 150 characters.
                IfDatabase("SqlServer").Alter.Column("colonia").OnTable("comercioEmisores")
                    .AsString(150).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("localidad").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioEmisores").OnColumn("localidad");

                // localidad grows from 50 to 150 characters.
                IfDatabase("SqlServer").Alter.Column("localidad").OnTable("comercioEmisores")
                    .AsString(150).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("referencia").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioEmisores").OnColumn("referencia");

                // referencia grows from 60 to 300 characters.
                IfDatabase("SqlServer").Alter.Column("referencia").OnTable("comercioEmisores")
                    .AsString(300).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("codigoPostal").Exists())
            {
                Delete.DefaultConstraint().OnTable("comercioEmisores").OnColumn("codigoPostal");

                // codigoPostal grows from 6 to 15 characters and keeps NOT NULL, so its existing
                // rows already satisfy the constraint.
                IfDatabase("SqlServer").Alter.Column("codigoPostal").OnTable("comercioEmisores")
                    .AsString(15).NotNullable();
            }

        }

        /// <summary>
        /// As in the earlier step, Down returns the column sizes to those of migration 53 and keeps
        /// the table and its data.
        /// </summary>
        public override void Down()
        {
            // Each shrink is again skipped when the column is absent. The default constraints
            // dropped in Up are not restored here.
            if (Schema.Table("comercioEmisores").Column("calle").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("calle").OnTable("comercioEmisores").AsString(60).NotNullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroExterior").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("numeroExterior").OnTable("comercioEmisores").AsString(10).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("numeroInterior").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("numeroInterior").OnTable("comercioEmisores").AsString(10).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("colonia").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("colonia").OnTable("comercioEmisores").AsString(30).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("localidad").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("localidad").OnTable("comercioEmisores").AsString(50).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("referencia").Exists())
            {
                IfDatabase("SqlServer").Alter.Column("referencia").OnTable("comercioEmisores").AsString(60).Nullable();
            }
            if (Schema.Table("comercioEmisores").Column("codigoPostal").Exists())
            {
                // Narrowing back to 6 characters fails on SQL Server if any stored codigoPostal is
                // longer. The same holds for every other shrink in this method.
                IfDatabase("SqlServer").Alter.Column("codigoPostal").OnTable("comercioEmisores").AsString(6).NotNullable();
            }
        }
    }
}
