/*
 * Creates the PorCuentaTerceros table as migration 99, but only when it is still absent, so on a
 * database where migration 91 already built it Up does nothing. MySQL gets the table from the
 * fluent builder. SQL Server runs a raw script that first reads the type of
 * Conceptos.IdGuidConcepto and picks a matching type for the referencing column. No branch targets
 * Sqlite, so there a missing table is left missing.
 */
#region

using System;

using FluentMigrator;

#endregion

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    /// <summary>
    /// Version 99 places this after migration 91, which creates the same table; FluentMigrator
    /// applies Up in ascending version order.
    /// </summary>
    [Migration(99)]
    public class ModificarColumnaPorCuentaTerceros : Migration
    {
        public override void Up()

        {
            {
                // The existence check guards both engine branches below, so a table already made
                // by migration 91 does not make the create fail with a duplicate-table error.
                if (!Schema.Table("PorCuentaTerceros")
                                     .Exists())

                {
                    // Same columns as migration 91's MySQL branch. The Int32.MaxValue length on
                    // Nombre asks for an unbounded text column, like nvarchar(MAX) in the SQL
                    // Server script. The two-argument ForeignKey call leaves the constraint name
                    // to FluentMigrator.
                    IfDatabase("Mysql")
                        .Create.Table("PorCuentaTerceros")
                        .WithColumn("IdPorCuentaTercero").AsString(37)
                        .NotNullable().PrimaryKey()
                        .WithColumn("Version").AsString(5).NotNullable()
                        .WithColumn("RFC").AsString(14).NotNullable()
                        .WithColumn("Nombre").AsString(Int32.MaxValue).NotNullable()
                        .WithColumn("UUID").AsString(36).NotNullable().WithColumn("Procedencia")
                        .AsString(2).Nullable()
                        .WithColumn("IdGuidConcepto").AsString(37)
                        .NotNullable()
                        .ForeignKey("Conceptos", "IdGuidConcepto");

                    // The script compares data_type with 'nvarchar'. An nvarchar
                    // Conceptos.IdGuidConcepto gets nvarchar(37) in the first CREATE; anything
                    // else gets varchar(37) in the ELSE branch, because SQL Server rejects a
                    // foreign key whose column type differs from the referenced one. If the query
                    // finds no such column, @result stays NULL, the comparison is not true and the
                    // ELSE branch runs.
                    IfDatabase("SqlServer")
                        .Execute.Sql(@" DECLARE @result VARCHAR(10)
                              SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS where table_name = 'Conceptos'
                              and COLUMN_NAME='IdGuidConcepto')

                                      IF @result ='nvarchar'
                                        BEGIN
                                        CREATE TABLE [dbo].[PorCuentaTerceros](
	                                    [IdPorCuentaTercero] [nvarchar](37) NOT NULL,
	                                    [version] [nvarchar](5) NOT NULL,
	                                    [RFC] [nvarchar](14) NOT NULL,
                                        [Nombre] [nvarchar](MAX) NOT NULL,
	                                    [IdGuidConcepto] [nvarchar](37) NOT NULL,
	                                    [UUID] [nvarchar](36) NOT NULL,
	                                    [Procedencia] [nvarchar](2) NULL,
                                    PRIMARY KEY CLUSTERED 
                                    (
	                                    [IdPorCuentaTercero] ASC
                                    ) ON [PRIMARY],

                                      FOREIGN KEY (IdGuidConcepto) REFERENCES conceptos(IdGuidConcepto))

                                        END
                                        ELSE
                                        BEGIN
                                        CREATE TABLE [dbo].[PorCuentaTerceros](
	                                    [IdPorCuentaTercero] [nvarchar](37) NOT NULL,
	                                    [version] [nvarchar](5) NOT NULL,
	                                    [RFC] [nvarchar](14) NOT NULL,
                                        [Nombre] [nvarchar](MAX) NOT NULL,
	                                    [IdGuidConcepto] [varchar](37) NOT NULL,
	                                    [UUID] [nvarchar](36) NOT NULL,
	                                    [Procedencia] [nvarchar](2) NULL,
                                    PRIMARY KEY CLUSTERED 
                                    (
	                                    [IdPorCuentaTercero] ASC
                                    ) ON [PRIMARY],

                                      FOREIGN KEY (IdGuidConcepto) REFERENCES conceptos(IdGuidConcepto))
                                       END;
                              ");
                }
            }
        }

        /// <summary>
        /// Migration 91 creates PorCuentaTerceros on every engine, so Up creates nothing and
        /// rolling back 99 leaves the table to 91's rollback.
        /// </summary>
        public override void Down()
        {
        }
    }
}
