/*
 * Creates the table of retirement and pension payment amounts. Each row is linked through
 * IdGuidPercepciones to V12Percepciones by a foreign key with the explicit name
 * FK_V12JubilacionPensionRetiros_IdGuidPercepciones, so V12Percepciones must already exist when
 * version 25 runs.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12
{
    [Migration(25)]
    public class V12JubilacionPensionRetiros : Migration
    {
        public override void Up()
        {
            if (!Schema.Table("V12JubilacionPensionRetiros").Exists())
            {
                // Decimal(15, 6) allows 15 digits with 6 after the point, so the largest amount is
                // 999,999,999.999999. The three payment-mode totals may be null, while both income
                // columns are required.
                Create.Table("V12JubilacionPensionRetiros")
                    .WithColumn("IdJubilacionPensionRetiro").AsInt32().NotNullable().Identity().PrimaryKey()                   
                    .WithColumn("TotalUnaExhibicion").AsDecimal(15, 6).Nullable()
                    .WithColumn("TotalParcialidad").AsDecimal(15, 6).Nullable()
                    .WithColumn("MontoDiario").AsDecimal(15, 6).Nullable()
                    .WithColumn("IngresoAcomulable").AsDecimal(15, 6).NotNullable()
                    .WithColumn("IngresoNoAcomulable").AsDecimal(15, 6).NotNullable()

                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()                   
                    .WithColumn("IdGuidPercepciones").AsString(37).NotNullable()

                    .ForeignKey("FK_V12JubilacionPensionRetiros_IdGuidPercepciones", "V12Percepciones", "IdGuidPercepciones");
                   
                    
            }
        }

        /// <summary>
        /// Rolling back drops the table and all of its rows. FluentMigrator runs Down methods in
        /// descending version order, so this one runs before those of lower versions.
        /// </summary>
        public override void Down()
        {
            Delete.Table("V12JubilacionPensionRetiros");
        }
    }
}
