/*
 * Migration 49 creates PagoImpuesto, keyed by a supplied 37-character string rather than an
 * identity, with nullable TotalImpuestoTrasladados and TotalImpuestoRetenidos amounts and a
 * foreign key to Pago.
 */
using FluentMigrator;
using System;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
	[Migration(49)]
	public class PagoImpuesto : Migration
	{
		public override void Up()
		{
			if(!Schema.Table("PagoImpuesto").Exists())
			{
				// Migrations 50 and 51 point their foreign keys at IdGuidPagoImpuesto, so this
				// table must exist before they run.
				Create.Table("PagoImpuesto")
					.WithColumn("IdGuidPagoImpuesto").AsString(37).NotNullable().PrimaryKey()
					.WithColumn("TotalImpuestoTrasladados").AsDecimal(15, 6).Nullable()
					.WithColumn("TotalImpuestoRetenidos").AsDecimal(15, 6).Nullable()
					.WithColumn("UUID").AsString(36).NotNullable()
					.WithColumn("Procedencia").AsString(2).Nullable()
					.WithColumn("IdGuidPago").AsString(37).NotNullable().ForeignKey("Pago", "IdGuidPago");
			}
		}
		public override void Down()
		{
			Delete.Table("PagoImpuesto");
		}
	}
}
