/*
 * Migration 113 creates the InformacionGlobal table. Its columns are Periodicidad, Meses, Ano,
 * UUID and Procedencia, plus IdGuidComprobante, a foreign key to Comprobantes. After one check
 * that the table is absent, a separate definition runs for each engine: fluent builders for SQLite
 * and MySQL, and a raw T-SQL batch for SQL Server. The definitions differ: Periodicidad is 13
 * characters in the fluent versions and 15 in SQL Server, and Ano is nullable on SQLite and MySQL
 * but NOT NULL in the SQL Server script. Down drops the table on any engine.
 */
using FluentMigrator;
using FluentMigrator.Runner;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Comprobantes
{
    [Migration(113)]
    public class InformacionGlobal : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("InformacionGlobal").Exists())
            {
                // On SQLite the foreign key has no explicit name, so the runner's default
                // constraint name is used.
                IfDatabase("Sqlite").Create.Table("InformacionGlobal")
                 .WithColumn("IdInformacionGlobal").AsInt32().NotNullable().Identity().PrimaryKey()
                 .WithColumn("Periodicidad").AsString(13).NotNullable()
                 .WithColumn("Meses").AsString(10).NotNullable()
                 .WithColumn("Ano").AsString(5).Nullable()
                 .WithColumn("UUID").AsString(36).NotNullable()
                 .WithColumn("Procedencia").AsString(2).Nullable()
                 .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                 .ForeignKey("Comprobantes", "IdGuidComprobante"); ;


                // On MySQL the foreign key is given the explicit name FK_Global.
                IfDatabase("Mysql").Create.Table("InformacionGlobal")
                .WithColumn("IdInformacionGlobal").AsInt32().NotNullable().Identity().PrimaryKey()
                .WithColumn("Periodicidad").AsString(13).NotNullable()
                .WithColumn("Meses").AsString(10).NotNullable()
                .WithColumn("Ano").AsString(5).Nullable()
                .WithColumn("UUID").AsString(36).NotNullable()
                .WithColumn("Procedencia").AsString(2).Nullable()
                .WithColumn("IdGuidComprobante").AsString(36).NotNullable()
                .ForeignKey("FK_Global", "Comprobantes", "IdGuidComprobante");


                // The batch reads the data type of Comprobantes.IdGuidComprobante from
                // INFORMATION_SCHEMA. It gives the new column nvarchar(36) when that type is
                // nvarchar and varchar(36) otherwise, because SQL Server needs a foreign key
                // column to match the type of the column it references. For example, an nvarchar
                // column pointing at a varchar one would make the FOREIGN KEY clause fail. If the
                // lookup finds no row, @result is NULL and the ELSE branch runs. Apart from that
                // type, both branches are identical, each with a clustered primary key on
                // IdInformacionGlobal.
                IfDatabase("SqlServer").Execute.Sql($@" DECLARE @result VARCHAR(10)
                            SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS  where table_name = 'Comprobantes'
                            and COLUMN_NAME='IdGuidComprobante')

                                                  IF @result ='nvarchar'
                                                    BEGIN
                                                    CREATE TABLE [dbo].[InformacionGlobal](
	                                                [IdInformacionGlobal] [int] IDENTITY(1,1) NOT NULL,
	                                                [Periodicidad] [nvarchar](15) NOT NULL,
	                                                [Meses] [nvarchar](10) NOT NULL,
                                                    [Ano] [nvarchar](5) NOT NULL,   
	                                                [IdGuidComprobante] [nvarchar](36) NOT NULL,
	                                                [UUID] [nvarchar](36) NOT NULL,
	                                                [Procedencia] [nvarchar](2) NULL,
                                                PRIMARY KEY CLUSTERED 
                                                (
	                                                [IdInformacionGlobal] ASC
                                                ) ON [PRIMARY],

                                                  FOREIGN KEY (IdGuidComprobante) REFERENCES comprobantes(IdGuidComprobante))


                                                    END
                                                    ELSE
                                                    BEGIN
                                                   CREATE TABLE [dbo].[InformacionGlobal](
	                                                [IdInformacionGlobal] [int] IDENTITY(1,1) NOT NULL,
	                                                [Periodicidad] [nvarchar](15) NOT NULL,
	                                                [Meses] [nvarchar](10) NOT NULL,
                                                    [Ano] [nvarchar](5) NOT NULL,   
	                                                [IdGuidComprobante] [varchar](36) NOT NULL,
	                                                [UUID] [nvarchar](36) NOT NULL,
	                                                [Procedencia] [nvarchar](2) NULL,
                                                PRIMARY KEY CLUSTERED 
                                                (
	                                                [IdInformacionGlobal] ASC
                                                ) ON [PRIMARY],

                                                  FOREIGN KEY (IdGuidComprobante) REFERENCES comprobantes(IdGuidComprobante))
                                                    END;
                                          ");
            }

        }

        public override void Down()
        {
            // The table is dropped without checking first, so it must exist when Down runs.
            Delete.Table("InformacionGlobal");
        }
    }
}
