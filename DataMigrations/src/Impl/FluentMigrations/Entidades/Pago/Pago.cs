/*
 * Migration 47 creates the Pago table when it does not yet exist. Each row is keyed by a string
 * identifier and linked to a parent Pagos row through IdGuidPagos. Rolling back drops the table.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Pago
{
    [Migration(47)]
    public class Pago : Migration
    {
        public override void Up()
        {
           
                // Because of this check, Up does nothing on a database that already has the table,
                // so column changes here never reach such a database.
                if (!Schema.Table("Pago").Exists())
            {
                // The key is a 37-character string rather than an identity column, so each insert
                // must supply IdGuidPago. The final foreign key needs the Pagos table, with an
                // IdGuidPagos column, to exist when this runs.
                Create.Table("Pago")
                    .WithColumn("IdGuidPago").AsString(37).NotNullable().PrimaryKey()
                    .WithColumn("FechaPago").AsDateTime().NotNullable()
                    .WithColumn("FormaPago").AsString(10).NotNullable()
                    .WithColumn("Moneda").AsString(10).NotNullable()
                    .WithColumn("TipoCambio").AsDecimal(15, 6).Nullable()
                    .WithColumn("NumeroOperacion").AsString(100).Nullable()
                    .WithColumn("RFCEmisorCuentaOrdinaria").AsString(13).Nullable()
                    .WithColumn("NombreBancoOrdinarioExterior").AsString(300).Nullable()
                    .WithColumn("CuentaOrdenante").AsString(50).Nullable()
                    .WithColumn("RFCEmisorCuentaBeneficiaria").AsString(13).Nullable()
                    .WithColumn("CuentaBeneficiaria").AsString(50).Nullable()
                    .WithColumn("TipoCadenaPago").AsString(20).Nullable()
                    .WithColumn("CadenaPago").AsString(int.MaxValue).Nullable()
                    .WithColumn("CertificadoPago").AsString(int.MaxValue).Nullable()
                    .WithColumn("Monto").AsDecimal(15, 6).Nullable()
                    .WithColumn("SelloPago").AsString(400).Nullable()
                    .WithColumn("UUID").AsString(36).NotNullable()
                    .WithColumn("Procedencia").AsString(2).Nullable()
                    .WithColumn("IdGuidPagos").AsString(37).NotNullable()
                    .ForeignKey("Pagos", "IdGuidPagos");
            }
        
        }

        public override void Down()
        {
            Delete.Table("Pago");
        }
    }
}
