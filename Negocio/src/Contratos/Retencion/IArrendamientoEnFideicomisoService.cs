/*
 * Declares twelve service contracts for sections of a retention CFDI, from
 * ArrendamientoEnFideicomiso through TotalesRetencion, each pairing an entity with its model. All
 * twelve share one shape. From the inherited contracts they get master CFDI CRUD, lookup by uuid
 * and procedencia type, procedencia listing and async add. Each also declares
 * getAllProcedenciaCFDIFull, which lists by a procedencia string plus ParametrosBusquedaSQL, and
 * getListWhereFirstOrDefault, which returns one model from an already loaded sequence by uuid and
 * procedencia type.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using Common.src.Model.Retencion;
using System.Collections.Generic;

namespace Negocio.src.Contratos.Retencion
{
    /// <summary>
    /// Contract for ArrendamientoEnFideicomiso rows. Its two own methods set the pattern that every
    /// interface below repeats.
    /// </summary>
    public interface IArrendamientoEnFideicomisoService : IMasterService_CFDI<ArrendamientoEnFideicomiso, ArrendamientoEnFideicomisoModel>, IGetUUIDTipoProcedencia<ArrendamientoEnFideicomisoModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<ArrendamientoEnFideicomisoModel>, IAddAsync<ArrendamientoEnFideicomiso>
    {
        /// <summary>
        /// Takes the procedencia as a plain string and the search filter as ParametrosBusquedaSQL,
        /// and returns a sequence of full models.
        /// </summary>
        IEnumerable<ArrendamientoEnFideicomisoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        /// <summary>
        /// The sequence parameter is named receptores here and in most interfaces below, whatever
        /// its element type. It is the list searched, matched on uuid and TipoProcedencia.
        /// </summary>
        ArrendamientoEnFideicomisoModel getListWhereFirstOrDefault(IEnumerable<ArrendamientoEnFideicomisoModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for DetalleDelServicio rows. The interface name uses Detalles, while the entity and
    /// model use the singular.
    /// </summary>
    public interface IDetallesDelServicioService : IMasterService_CFDI<DetalleDelServicio, DetalleDelServicioModel>, IGetUUIDTipoProcedencia<DetalleDelServicioModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<DetalleDelServicioModel>, IAddAsync<DetalleDelServicio>
    {
        IEnumerable<DetalleDelServicioModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        DetalleDelServicioModel getListWhereFirstOrDefault(IEnumerable<DetalleDelServicioModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for Dividendo rows, with the same members as the interfaces around it.
    /// </summary>
    public interface IDividendoService : IMasterService_CFDI<Dividendo, DividendoModel>, IGetUUIDTipoProcedencia<DividendoModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<DividendoModel>, IAddAsync<Dividendo>
    {
        IEnumerable<DividendoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        DividendoModel getListWhereFirstOrDefault(IEnumerable<DividendoModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for Enajenacion rows. Lookup, listing and add have the same signatures as in the
    /// other retention sections.
    /// </summary>
    public interface IEnajenacionService : IMasterService_CFDI<Enajenacion, EnajenacionModel>, IGetUUIDTipoProcedencia<EnajenacionModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<EnajenacionModel>, IAddAsync<Enajenacion>
    {
        IEnumerable<EnajenacionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        EnajenacionModel getListWhereFirstOrDefault(IEnumerable<EnajenacionModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for Interes rows. It is separate from InteresesHipotecarios, which has its own
    /// entity and model.
    /// </summary>
    public interface IInteresService : IMasterService_CFDI<Interes, InteresModel>, IGetUUIDTipoProcedencia<InteresModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<InteresModel>, IAddAsync<Interes>
    {
        IEnumerable<InteresModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        InteresModel getListWhereFirstOrDefault(IEnumerable<InteresModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for InteresesHipotecario entities exposed as InteresesHipotecariosModel. The entity
    /// name is singular and the model name plural.
    /// </summary>
    public interface IInteresesHipotecariosService : IMasterService_CFDI<InteresesHipotecario, InteresesHipotecariosModel>, IGetUUIDTipoProcedencia<InteresesHipotecariosModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<InteresesHipotecariosModel>, IAddAsync<InteresesHipotecario>
    {
        IEnumerable<InteresesHipotecariosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        InteresesHipotecariosModel getListWhereFirstOrDefault(IEnumerable<InteresesHipotecariosModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for OperacionesConDerivado entities exposed as OperacionesConDerivadosModel, with
    /// the shared retention-section members.
    /// </summary>
    public interface IOperacionesConDerivadosService : IMasterService_CFDI<OperacionesConDerivado, OperacionesConDerivadosModel>, IGetUUIDTipoProcedencia<OperacionesConDerivadosModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<OperacionesConDerivadosModel>, IAddAsync<OperacionesConDerivado>
    {
        IEnumerable<OperacionesConDerivadosModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        OperacionesConDerivadosModel getListWhereFirstOrDefault(IEnumerable<OperacionesConDerivadosModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for Periodo rows, following the same shape keyed by uuid and procedencia.
    /// </summary>
    public interface IPeriodoService : IMasterService_CFDI<Periodo, PeriodoModel>, IGetUUIDTipoProcedencia<PeriodoModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<PeriodoModel>, IAddAsync<Periodo>
    {
        IEnumerable<PeriodoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        PeriodoModel getListWhereFirstOrDefault(IEnumerable<PeriodoModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for Premio rows, with the same full listing and single-item pick.
    /// </summary>
    public interface IPremioService : IMasterService_CFDI<Premio, PremioModel>, IGetUUIDTipoProcedencia<PremioModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<PremioModel>, IAddAsync<Premio>
    {
        IEnumerable<PremioModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        PremioModel getListWhereFirstOrDefault(IEnumerable<PremioModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for ServiciosPlataformasTecnologica rows. The interface name is plural, while the
    /// entity and model are singular.
    /// </summary>
    public interface IServiciosPlataformasTecnologicasService : IMasterService_CFDI<ServiciosPlataformasTecnologica, ServiciosPlataformasTecnologicaModel>, IGetUUIDTipoProcedencia<ServiciosPlataformasTecnologicaModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<ServiciosPlataformasTecnologicaModel>, IAddAsync<ServiciosPlataformasTecnologica>
    {
        IEnumerable<ServiciosPlataformasTecnologicaModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        ServiciosPlataformasTecnologicaModel getListWhereFirstOrDefault(IEnumerable<ServiciosPlataformasTecnologicaModel> receptores, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for the withheld-tax lines under retention totals. Its pick method names the
    /// searched sequence totalesRetencionImpuestos.
    /// </summary>
    public interface ITotalesRetencionImpuestoRetenidoService : IMasterService_CFDI<TotalesRetencionImpuestoRetenido, TotalesRetencionImpuestoRetenidoModel>, IGetUUIDTipoProcedencia<TotalesRetencionImpuestoRetenidoModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<TotalesRetencionImpuestoRetenidoModel>, IAddAsync<TotalesRetencionImpuestoRetenido>
    {
        IEnumerable<TotalesRetencionImpuestoRetenidoModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        TotalesRetencionImpuestoRetenidoModel getListWhereFirstOrDefault(IEnumerable<TotalesRetencionImpuestoRetenidoModel> totalesRetencionImpuestos, string uuid, string TipoProcedencia);
    }

    /// <summary>
    /// Contract for TotalesRetencion rows, separate from the withheld-tax service above. Its pick
    /// method names the searched sequence totalesRetencion.
    /// </summary>
    public interface ITotalesRetencionService : IMasterService_CFDI<TotalesRetencion, TotalesRetencionModel>, IGetUUIDTipoProcedencia<TotalesRetencionModel>, Negocio.src.Contratos.CRUD.Find.IGetListWhereProcedencia<TotalesRetencionModel>, IAddAsync<TotalesRetencion>
    {
        IEnumerable<TotalesRetencionModel> getAllProcedenciaCFDIFull(string procedencia, ParametrosBusquedaSQL ParametrosBusquedaSQL);

        TotalesRetencionModel getListWhereFirstOrDefault(IEnumerable<TotalesRetencionModel> totalesRetencion, string uuid, string TipoProcedencia);
    }
}
