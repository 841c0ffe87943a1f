/*
 * Creates the PorCuentaTerceros table, keyed by a 37-character string id and linked to Conceptos
 * through IdGuidConcepto, and drops it on rollback. Up does nothing when the table already exists.
 * Otherwise the branch for the current engine applies: Sqlite and MySQL use the fluent builder
 * with identical columns, and SQL Server uses a raw script. Conceptos must already have an
 * IdGuidConcepto column for the foreign key to be created.
 */
#region

using System;

using FluentMigrator;

#endregion

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    /// <summary>
    /// Version 91 runs before migration 92, whose PorCuentaTercerosTrasladados table references
    /// this table's key. It also runs before migration 99, which repeats this create behind the
    /// same existence check.
    /// </summary>
    [Migration(91)]
    public class PorCuentaTerceros : Migration
    {
        public override void Up()
        {
            {
                // Skipping the create when the table is present keeps Up from failing on a table
                // that already exists.
                if (!Schema.Table("PorCuentaTerceros")
                                     .Exists())
                {
                    // Procedencia is the only nullable column. The foreign key name is left for
                    // FluentMigrator to generate, unlike migration 92, which names its constraint.
                    IfDatabase("Sqlite")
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
                    // Matches the Sqlite branch column for column, so a change to the table shape
                    // has to be made here, in the Sqlite branch, in the SQL Server script and in
                    // migration 99.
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
                    // The two CREATE statements differ only in IdGuidConcepto. It is nvarchar(37)
                    // when Conceptos.IdGuidConcepto reports data_type 'nvarchar', and varchar(37)
                    // in every other case, including a NULL result, so the foreign key column type
                    // follows the referenced column.
                    IfDatabase("SqlServer")
                        .Execute.Sql(@" DECLARE @result VARCHAR(10)
                          SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS  where table_name = 'Conceptos'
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

        public override void Down()
        {
            // Rollback runs in descending version order, so migration 92 has already dropped
            // PorCuentaTercerosTrasladados and its foreign key to this table. This drop is not
            // limited to any engine.
            Delete.Table("PorCuentaTerceros");
        }
    }
}
