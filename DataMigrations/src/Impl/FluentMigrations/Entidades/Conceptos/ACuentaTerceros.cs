/*
 * Creates the ACuentaTerceros table with required text columns RfcACuentaTerceros,
 * NombreACuentaTerceros, RegimenFiscalACuentaTerceros and DomicilioFiscalACuentaTerceros, a
 * required UUID and an optional Procedencia. Each row is tied to one Conceptos row through
 * IdGuidConcepto. Up checks for the table once, then sends one definition per engine through
 * IfDatabase, so only the branch for the running provider takes effect, and a provider other than
 * SQLite, MySQL or SQL Server gets no table. The SQLite and MySQL branches use the fluent builder.
 * SQL Server uses a hand-written T-SQL script that adds an identity primary key and picks the
 * foreign key column's type at run time. Down reverses Up by dropping the table on every provider.
 */
using System;
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Conceptos
{
    /// <summary>
    /// Version 119 runs after the tax tables (6 and 7), and the Conceptos table must already exist
    /// because IdGuidConcepto references it.
    /// </summary>
    [Migration(119)]
    public class ACuentaTerceros : Migration
    {
        /// <summary>
        /// Creates the table only when it is missing, so a store that already has it is left
        /// untouched and the migration can still be recorded as applied.
        /// </summary>
        public override void Up()
        {
            // This check runs while Up builds its expressions, before any branch below executes,
            // and it tests only the table name. An existing ACuentaTerceros with a different
            // column set, such as one lacking IdACuentaTercero on SQL Server, is kept unchanged,
            // and none of the columns below are added to it. A later column change therefore
            // belongs in a new migration, because databases that already recorded version 119 will
            // not run this code again.
            if (!Schema.Table("ACuentaTerceros").Exists())
            {
                // SQLite and MySQL share one definition; this one declares no identity key column,
                // unlike the SQL Server table below.
                IfDatabase("Sqlite").Create.Table("ACuentaTerceros")
                      .WithColumn("RfcACuentaTerceros").AsString(15).NotNullable()
                      .WithColumn("NombreACuentaTerceros").AsString(int.MaxValue).NotNullable()
                      .WithColumn("RegimenFiscalACuentaTerceros").AsString(200).NotNullable()
                      .WithColumn("DomicilioFiscalACuentaTerceros").AsString(30).NotNullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidConcepto").AsString(37).NotNullable().ForeignKey("Conceptos", "IdGuidConcepto");

                // This definition repeats the SQLite one column for column, so an edit to either
                // must be copied to the other. Both size NombreACuentaTerceros with int.MaxValue,
                // a far larger text size than the nvarchar(400) in the SQL Server script.
                // IdGuidConcepto is 37 characters here and in the script, one more than UUID. The
                // foreign key is given without a name, so FluentMigrator generates one from the
                // table and column names.
                IfDatabase("Mysql").Create.Table("ACuentaTerceros")
                      .WithColumn("RfcACuentaTerceros").AsString(15).NotNullable()
                      .WithColumn("NombreACuentaTerceros").AsString(int.MaxValue).NotNullable()
                      .WithColumn("RegimenFiscalACuentaTerceros").AsString(200).NotNullable()
                      .WithColumn("DomicilioFiscalACuentaTerceros").AsString(30).NotNullable()
                      .WithColumn("UUID").AsString(36).NotNullable()
                      .WithColumn("Procedencia").AsString(2).Nullable()
                      .WithColumn("IdGuidConcepto").AsString(37).NotNullable().ForeignKey("Conceptos", "IdGuidConcepto");

                // The SQL Server branch reads the data type of Conceptos.IdGuidConcepto first,
                // because a foreign key needs both columns to have the same type. When it is
                // nvarchar the new column is nvarchar(37), otherwise varchar(37). A @result that
                // is NULL, as when the column is missing, falls into the varchar branch.
                IfDatabase("SqlServer").Execute.Sql(" DECLARE @result VARCHAR(10)\r\n" +
                                                         "                          SET @result = (SELECT  data_type FROM INFORMATION_SCHEMA.COLUMNS  where table_name = 'Conceptos'\r\n" +
                                                         "                          and COLUMN_NAME='IdGuidConcepto')\r\n" +
                                                         "\r\n" +
                                                         "                                  IF @result ='nvarchar'\r\n" +
                                                         "                                    BEGIN\r\n" +
                                                         "                                    CREATE TABLE [dbo].[ACuentaTerceros](\r\n" +
                                                         "\t                                [IdACuentaTercero] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                                                         "\t                                [RfcACuentaTerceros] [nvarchar](15) NOT NULL,\r\n" +
                                                         "\t                                [NombreACuentaTerceros] [nvarchar](400) NOT NULL,\r\n" +
                                                         "                                    [RegimenFiscalACuentaTerceros] [nvarchar](200) NOT NULL,\r\n" +
                                                         "                                    [DomicilioFiscalACuentaTerceros] [nvarchar](30) NOT NULL,\r\n" +
                                                         "\t                                [IdGuidConcepto] [nvarchar](37) NOT NULL,\r\n" +
                                                         "\t                                [UUID] [nvarchar](36) NOT NULL,\r\n" +
                                                         "\t                                [Procedencia] [nvarchar](2) NULL,\r\n" +
                                                         "                                PRIMARY KEY CLUSTERED \r\n" +
                                                         "                                (\r\n" +
                                                         "\t                                [IdACuentaTercero] ASC\r\n" +
                                                         "                                ) ON [PRIMARY],\r\n" +
                                                         "\r\n" +
                                                         "                                  FOREIGN KEY (IdGuidConcepto) REFERENCES conceptos(IdGuidConcepto))\r\n" +
                                                         "                                    END\r\n" +
                                                         "                                    ELSE\r\n" +
                                                         "                                    BEGIN\r\n" +
                                                         "                                    CREATE TABLE [dbo].[ACuentaTerceros](\r\n" +
                                                         "\t                                [IdACuentaTercero] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                                                         "\t                                [RfcACuentaTerceros] [nvarchar](15) NOT NULL,\r\n" +
                                                         "\t                                [NombreACuentaTerceros] [nvarchar](400) NOT NULL,\r\n" +
                                                         "                                    [RegimenFiscalACuentaTerceros] [nvarchar](200) NOT NULL,\r\n" +
                                                         "                                    [DomicilioFiscalACuentaTerceros] [nvarchar](30) NOT NULL,\r\n" +
                                                         "\t                                [IdGuidConcepto] [varchar](37) NOT NULL,\r\n" +
                                                         "\t                                [UUID] [nvarchar](36) NOT NULL,\r\n" +
                                                         "\t                                [Procedencia] [nvarchar](2) NULL,\r\n" +
                                                         "                                PRIMARY KEY CLUSTERED \r\n" +
                                                         "                                (\r\n" +
                                                         "\t                                [IdACuentaTercero] ASC\r\n" +
                                                         "                                ) ON [PRIMARY],\r\n" +
                                                         "\r\n" +
                                                         "                                  FOREIGN KEY (IdGuidConcepto) REFERENCES conceptos(IdGuidConcepto))\r\n" +
                                                         "                                   END;\r\n" +
                                                         "                                ");
            }
        }

        /// <summary>
        /// Down drops the table without the existence check that Up uses, so rolling back where Up
        /// skipped creation still drops a table that was there before.
        /// </summary>
        public override void Down()
        {
            // Dropping this table also removes its foreign key to Conceptos and leaves Conceptos
            // itself in place. The reverse order does not work: Conceptos cannot be dropped while
            // this table still references it. The drop uses the fluent Delete expression on every
            // provider, including SQL Server, where the table was built from a raw script, and it
            // discards every ACuentaTerceros row.
            Delete.Table("ACuentaTerceros");
        }
    }
}
