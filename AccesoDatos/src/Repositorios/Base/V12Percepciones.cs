/*
 * Keeps SQL text and parameter binding for the percepciones table in step: each column constant
 * has a twin with "@" in front, so TOTALGRAVADO gives TOTALGRAVADO_INSERT = "@TotalGravado".
 */
namespace AccesoDatos.Repositorios.Base
{
    /// <summary>
    /// Table and column names of V12Percepciones (DataMigrations migration) and the Dapper parameter
    /// names that bind them; insert parameters carry the entity property names.
    /// </summary>
    public static class V12Percepciones
    {
        public const string TABLE_NAME = "V12Percepciones";

        public const string IDGUIDPERCEPCIONES = "IdGuidPercepciones";
        public const string TOTALSUELDOS = "TotalSueldos";
        /// <summary>
        /// Column names are matched exactly, so any change here must follow the table, and for the
        /// _INSERT twins it must also follow the entity property bound under that name.
        /// </summary>
        public const string TOTALSEPARACIONINDEMIZACION = "TotalSeparacionIndemizacion";
        public const string TOTALJUBILACIONPENSIONRETIRO = "TotalJubilacionPensionRetiro";
        public const string TOTALGRAVADO = "TotalGravado";
        public const string TOTALEXENTO = "TotalExento";
        public const string UUID = "UUID";
        public const string PROCEDENCIA = "Procedencia";
        public const string IDGUIDNOMINA = "IdGuidNomina";

        public const string IDGUIDPERCEPCIONES_INSERT = "@" + IDGUIDPERCEPCIONES;
        public const string TOTALSUELDOS_INSERT = "@" + TOTALSUELDOS;
        public const string TOTALSEPARACIONINDEMIZACION_INSERT = "@" + TOTALSEPARACIONINDEMIZACION;
        public const string TOTALJUBILACIONPENSIONRETIRO_INSERT = "@" + TOTALJUBILACIONPENSIONRETIRO;
        public const string TOTALGRAVADO_INSERT = "@" + TOTALGRAVADO;
        public const string TOTALEXENTO_INSERT = "@" + TOTALEXENTO;
        public const string UUID_INSERT = "@" + UUID;
        public const string PROCEDENCIA_INSERT = "@" + PROCEDENCIA;
        public const string IDGUIDNOMINA_INSERT = "@" + IDGUIDNOMINA;

        public const string UUID_PARAM = "@" + UUID;
        public const string PROCEDENCIA_PARAM = "@" + PROCEDENCIA;
    }
}
