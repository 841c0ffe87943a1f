/*
 * Migration 51 creates PagoImpuestosTrasladados. It has the same shape as the retained-tax table,
 * plus required TipoFactor and TasaCouta columns, and each row references a PagoImpuesto row. Down
 * drops the table.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
	[Migration(51)]
	public class PagoImpuestosTrasladados : Migration
	{
		public override void Up()
		{
			if(!Schema.Table("PagoImpuestosTrasladados").Exists())
			{
				// TasaCouta is stored as text of up to 30 characters rather than as a decimal, so
				// any numeric use must parse it. The named foreign key requires the PagoImpuesto
				// table from migration 49.
				Create.Table("PagoImpuestosTrasladados")
					.WithColumn("IdPagoImpuestoTraslado").AsInt32().NotNullable().Identity().PrimaryKey()
					.WithColumn("Impuesto").AsString(10).NotNullable()
					.WithColumn("TipoFactor").AsString(10).NotNullable()
					.WithColumn("TasaCouta").AsString(30).NotNullable()
					.WithColumn("Importe").AsDecimal(15, 6).NotNullable()
					.WithColumn("UUID").AsString(36).NotNullable()
					.WithColumn("Procedencia").AsString(2).Nullable()
					.WithColumn("IdGuidPagoImpuesto").AsString(37).NotNullable().ForeignKey("FK_PagoImpuestosTrasladados_IdGuidPagoImpuesto", "PagoImpuesto", "IdGuidPagoImpuesto");
			}
		}
		public override void Down()
		{
			Delete.Table("PagoImpuestosTrasladados");
		}
	}
}
