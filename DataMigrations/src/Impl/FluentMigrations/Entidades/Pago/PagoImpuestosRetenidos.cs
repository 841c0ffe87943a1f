/*
 * Migration 50 creates PagoImpuestosRetenidos. Each row holds a required tax code and amount and
 * points to a PagoImpuesto row through IdGuidPagoImpuesto. Down drops the table.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
	[Migration(50)]
	public class PagoImpuestosRetenidos : Migration
	{
		public override void Up()
		{
			if(!Schema.Table("PagoImpuestosRetenidos").Exists())
			{
				// The foreign key has an explicit name and depends on the PagoImpuesto table from
				// migration 49 existing first.
				Create.Table("PagoImpuestosRetenidos")
					.WithColumn("IdPagoImpuestoRetenido").AsInt32().NotNullable().Identity().PrimaryKey()
					.WithColumn("Impuesto").AsString(10).NotNullable()
					.WithColumn("Importe").AsDecimal(15, 6).NotNullable()
					.WithColumn("UUID").AsString(36).NotNullable()
					.WithColumn("Procedencia").AsString(2).Nullable()
					.WithColumn("IdGuidPagoImpuesto").AsString(37).NotNullable().ForeignKey("FK_PagoImpuestosRetenidos_IdGuidPagoImpuesto", "PagoImpuesto", "IdGuidPagoImpuesto");
			}
		}
		public override void Down()
		{
			Delete.Table("PagoImpuestosRetenidos");
		}
	}
}
