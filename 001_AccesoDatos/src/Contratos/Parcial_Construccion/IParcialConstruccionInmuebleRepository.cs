using AccesoDatos.Utilerias;
using Common.DataBases;
using Common.Enum;
using Common.Loggin;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Parciales_Constrsuccion;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Parcial_Construccion
{
    /// <summary>
    /// Operations of ParcialConstruccionInmuebleRepository.
    /// </summary>
    public interface IParcialConstruccionInmuebleRepository
    {
        int add(ParcialConstruccionInmueble value);
        Task<int> addAsync(ParcialConstruccionInmueble value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<ParcialConstruccionInmueble> findAll();
        ParcialConstruccionInmueble findOne(string UUIDs);
        bool update(ParcialConstruccionInmueble instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<ParcialConstruccionInmueble> findAllProcedencia(string procedencia);
        ParcialConstruccionInmueble findAnByUUIDAndProcedencia(string UUIDs, string procedencia);
    }
}
