/*
 * Holds the SQL text for reading, inserting, updating and deleting rows of the
 * CartaPorteMercancias table, along with the connection, configuration and database type needed to
 * run it. The constructor rejects a null connection, keeps the configuration, and derives the
 * database type from the configured server's GestorBd string. Rows are picked by UUID or by
 * Procedencia. The insert and update statements use named parameters that Dapper fills from the
 * same-named properties of the object passed as param.
 */
#region Directivas
using AccesoDatos.src.Contratos.Carta_Porte.Mercancias;
using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Enum;
using Dapper;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Common.src.Model.Configuraciones;
#endregion

namespace AccesoDatos.src.Repositorios.Carta_Porte.Mercancias.Autotrasnporte
{
    public class CartaPorteMercanciasAutotransporteRepository
    {
        private IDbConnection _Connection = null;
        Configuracion _configuracion = null;
        TypeDB _TypeDB = TypeDB.Sqlite;

        /// <summary>
        /// A null Connection throws ArgumentNullException. The configuracion argument is not
        /// checked, so a null one, or one whose Server is null, throws NullReferenceException when
        /// GestorBd is read.
        /// </summary>
        public CartaPorteMercanciasAutotransporteRepository(IDbConnection Connection, Configuracion configuracion)
        {
            if (Connection == null) { throw new ArgumentNullException("A valid database connection is required Connection"); }
            this._Connection = Connection;
            this._configuracion = configuracion;

            this._TypeDB = Common.Enum.TypeDBParse.TypeDbParseStringToObject(configuracion.Server.GestorBd);
        }

        private static string SQL_SELECT_All = "Select * From CartaPorteMercancias";
        private static string SQL_SELECT_WHERE_UUIDs = "SELECT * FROM CartaPorteMercancias WHERE UUID = @UUID";
        private static string SQL_SELECT_WHERE_PROCEDENCIA = "SELECT * FROM CartaPorteMercancias WHERE Procedencia = @Procedencia";
        private static string SQL_SELECT_WHERE_UUID = "SELECT * FROM CartaPorteMercanciasMercancia  WHERE UUID = @UUID";

        private static string SQL_DELETE_WHERE_PROCEDENCIA = "DELETE FROM CartaPorteMercancias WHERE  Procedencia = @Procedencia ";

        private static string SQL_DELETE_All = "DELETE FROM CartaPorteMercancias";
        private static string SQL_DELETE_WHERE = "DELETE FROM CartaPorteMercancias WHERE UUID = @UUID ";

        private static string SQL_INSERT = "INSERT INTO CartaPorteMercancias (IdGuidCartaPorteMercancias,PesoBrutoTotal,UnidadPeso,PesoNetoTotal,NumTotalMercancias,CargoPorTasacion,IdGuidCartaPorte,UUID,Procedencia)" +
                                            "values(@IdGuidCartaPorteMercancias,@PesoBrutoTotal,@UnidadPeso,@PesoNetoTotal,@NumTotalMercancias,@CargoPorTasacion,@IdGuidCartaPorte,@UUID,@Procedencia); ";

        /// <summary>
        /// UUID picks the row and is the only column the statement leaves unchanged; both Guid ids
        /// and Procedencia are overwritten with the entity's values.
        /// </summary>
        private static string SQL_UPDATE_SET_UUIDs = "UPDATE CartaPorteMercancias SET PesoBrutoTotal= @PesoBrutoTotal, UnidadPeso = @UnidadPeso, PesoNetoTotal = @PesoNetoTotal, NumTotalMercancias = @NumTotalMercancias, CargoPorTasacion = @CargoPorTasacion, IdGuidCartaPorteMercancias = @IdGuidCartaPorteMercancias, IdGuidCartaPorte = @IdGuidCartaPorte, Procedencia = @Procedencia WHERE  UUID = @UUID";

        private static string OPERACION_ACTUAL = "CartaPorteMercancias";
    }
}
