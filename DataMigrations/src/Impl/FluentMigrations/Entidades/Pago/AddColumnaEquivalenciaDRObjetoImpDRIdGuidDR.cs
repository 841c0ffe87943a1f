/*
 * Migration 115 adds three nullable columns to PagoDocumentosRelacionados in a single Alter, and
 * Down drops all three together.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
	[Migration(115)]
	public class AddColumnaEquivalenciaDRObjetoImpDRIdGuidDR : Migration
	{
		public override void Up()
		{
			// The add runs only when none of the three columns exists; if any one is already
			// present, none are added and the table is left as it is.
			if(!Schema.Table("PagoDocumentosRelacionados").Column("EquivalenciaDR").Exists()
				&& !Schema.Table("PagoDocumentosRelacionados").Column("ObjetoImpDR").Exists()
				&& !Schema.Table("PagoDocumentosRelacionados").Column("IdGuidDR").Exists())
			{
				Alter.Table("PagoDocumentosRelacionados")
					.AddColumn("EquivalenciaDR").AsDecimal(15,6).Nullable()
					.AddColumn("ObjetoImpDR").AsString(10).Nullable()
					.AddColumn("IdGuidDR").AsString(37).Nullable();
			}
		}
		public override void Down()
		{
			Delete.Column("EquivalenciaDR").Column("ObjetoImpDR").Column("IdGuidDR").FromTable("PagoDocumentosRelacionados");
		}
	}
}
