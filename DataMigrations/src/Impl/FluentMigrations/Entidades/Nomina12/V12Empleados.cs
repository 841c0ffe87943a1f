/*
 * Creates the V12Empleados table as migration 22, keyed by IdGuidEmpleado and tied to V12Nominas
 * through IdGuidNomina; the existence check lets Up pass over a table already present, while Down
 * drops it without checking.
 */
using FluentMigrator;
namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12;

[Migration(22)]
public class V12Empleados : Migration
{
    public override void Up()
    {
        if (!Schema.Table("V12Empleados").Exists())
        {
            Create.Table("V12Empleados")
            .WithColumn("IdGuidEmpleado").AsString(37).NotNullable().PrimaryKey()
            .WithColumn("CURP").AsString(18).NotNullable()
            .WithColumn("NumeroSeguridadSocial").AsString(15).Nullable()
            .WithColumn("FechaInicioRelacionLaboral").AsDateTime().Nullable()
            .WithColumn("Antiguedad").AsString(5).Nullable()
            .WithColumn("TipoContracto").AsString(36).NotNullable()
            .WithColumn("Sindicalizado").AsString(5).Nullable()
            .WithColumn("TipoJornada").AsString(50).Nullable()
            .WithColumn("TipoRegimen").AsString(50).NotNullable()
            .WithColumn("NumeroEmpleado").AsString(15).NotNullable()
            .WithColumn("Departamento").AsString(100).Nullable()
            .WithColumn("Puesto").AsString(100).Nullable()
            .WithColumn("RiesgoPuesto").AsString(50).Nullable()
            .WithColumn("PeriodicidadPago").AsString(50).NotNullable()
            .WithColumn("Banco").AsString(50).Nullable()
            .WithColumn("CuentaBancario").AsString(50).Nullable()
            .WithColumn("SalarioBaseCoutaAportacion").AsDecimal(15,6).Nullable()
            .WithColumn("SalarioDiarioIntegrado").AsDecimal(15,6).Nullable()
            .WithColumn("ClaveEntidadFederativa").AsString(int.MaxValue).NotNullable()
            .WithColumn("UUID").AsString(36).NotNullable()
            .WithColumn("Procedencia").AsString(2).Nullable()
            .WithColumn("IdGuidNomina").AsString(37).NotNullable()
            .ForeignKey("V12Nominas", "IdGuidNomina");
        }
    }

    public override void Down()
    {
        Delete.Table("V12Empleados");
    }
}
