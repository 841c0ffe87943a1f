/*
 * Migration 127 adds four nullable text columns (Motivo, UUIDSustitucion, Cancelable,
 * EstatusCancelacion) to the cfdi_sat table and drops them on downgrade.
 */
using System;
using FluentMigrator;
using Common;
using FluentMigrator.Builders.Create.Table;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Listados
{
	[Migration(127)]
	public class AddColumnaCancelableEstatusCancelacionSAT : Migration
    {
		public override void Up()
		{
			// The columns are added only when all four are absent, so if even one already exists,
			// Up leaves the table unchanged.
			if (Schema.Table("cfdi_sat").Column("Cancelable").Exists() == false && Schema.Table("cfdi_sat").Column("EstatusCancelacion").Exists() == false && Schema.Table("cfdi_sat").Column("Motivo").Exists() == false && Schema.Table("cfdi_sat").Column("UUIDSustitucion").Exists() == false)
			{
				Alter.Table("cfdi_sat").AddColumn("Motivo").AsString(500).Nullable().AddColumn("UUIDSustitucion").AsString(40).Nullable()
					.AddColumn("Cancelable").AsString(150).Nullable()
					.AddColumn("EstatusCancelacion").AsString(150).Nullable();
			}
		}

		public override void Down()
        {
            // Drops all four columns without checking whether they exist.
            Delete.Column("Motivo").Column("UUIDSustitucion").Column("Cancelable").Column("EstatusCancelacion").FromTable("cfdi_sat");
        }
    }
}
