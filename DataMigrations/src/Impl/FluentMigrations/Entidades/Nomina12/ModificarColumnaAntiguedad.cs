/*
 * Widens V12Empleados.Antiguedad from the 5 characters set by migration 22 to 20 characters, and
 * Down narrows it back; both steps do nothing when the column is missing.
 */
using FluentMigrator;

namespace DataMigrations.src.Impl.FluentMigrations.Entidades.Nomina12;

[Migration(85)]
public class ModificarColumnaAntiguedad : Migration
{
    public override void Up()
    {
        if (Schema.Table("V12Empleados").Column("Antiguedad").Exists())
        {
            Alter.Column("Antiguedad")
                .OnTable("V12Empleados")
                .AsString(20)
                .Nullable();
        }
    }
    public override void Down()
    {
        if (Schema.Table("V12Empleados").Column("Antiguedad").Exists())
        {
            // Narrowing to 5 assumes no stored value is longer than 5 characters.
            Alter.Column("Antiguedad")
                .OnTable("V12Empleados")
                .AsString(5)
                .Nullable();
        }
    }
}
