using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Negocio.src.Contratos.Certificados;
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Model.Configuraciones;
using Negocio.Contractos;
using Common.src.Model.Parametros;
using Negocio.src.Mappers.Certificados;
using Negocio.src.Contratos.Empresas;

namespace Negocio.src.Servicio.Certificados {
  /// <summary>
  /// Stores a company's signing certificate and key as one record, with the certificate and key
  /// rows linked to it through IdFirma.
  /// </summary>
  public class FirmaService : IFirmaService, IMasterService<EmpresaFIELModel> {
    IEmpresaFIELRepository _firmaRepository;
    ICerService _cerService;
    IKeyService _keyService;
    readonly IEmpresasService _empresasService;
    IDbConnection _connection;
    /// <summary>
    /// Any repository or service passed as null is built here on the same connection. The companies
    /// service is never assigned here, so it stays null.
    /// </summary>
    public FirmaService(IDbConnection connection, Configuracion configuracion, IEmpresaFIELRepository firmaRepository = null, ICerService cerService = null, IKeyService keyService = null, IEmpresasService empresasService = null) {
      _connection = connection;
      _firmaRepository = firmaRepository ?? new EmpresaFIELRepository(_connection, configuracion);
      _cerService = cerService ?? new CerService(_connection, null);
      _keyService = keyService ?? new KeyService(_connection, null);
    }
    /// <summary>
    /// Existe el item en la base de datos
    /// </summary>
    /// <param name="Id"></param>
    /// <returns></returns>
    public bool isExiste(string Id) {
      bool result = false;
      if (_firmaRepository.findOne(Id) != null) {
        result = true;
      }
      return result;
    }

    /// <summary>
    /// Agregar un elemento si no existe el registro en la base de datos
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int add(EmpresaFIELModel value) {
      if (value == null)
        throw new ArgumentNullException("value");
      string RFCEmpresa = value.RFCEmpresa;
      // A new id is always generated, so any id the caller set is overwritten, and the certificate
      // and key rows are linked to this new id.
      value.IdEmpresaFIEL = System.Guid.NewGuid().ToString();
      int result = 0;
      // The mapping runs after the id is set, so the stored record carries the generated id.
      EmpresaFIEL res = FirmaExtension.MapingModelToEntity(value);
      result = this._firmaRepository.add(res);
      //Validar que exita el Folio del Cer y Key para  ser relacionados
      CerModel cer = value?.Cer;
      KeyModel key = value?.Key;
      // The certificate is saved when present; the key is linked and saved only when one is
      // supplied as well.
      if (cer != null) {
        cer.IdFirma = value.IdEmpresaFIEL.ToString();
        _cerService.add(cer);
        if (key != null) {
          key.IdFirma = value.IdEmpresaFIEL.ToString();
          // The key's Pem field is set to the certificate's folio, which ties the key to that
          // certificate.
          key.Pem = value.Cer.Folio;
          _keyService.add(key);
        }
      }
      return result;
    }

    /// <summary>
    /// Eliminar un elemento de la base de datos
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public bool delete(string Value) {
      bool result = false;
      // Reads the record before deleting it, because its IdEmpresaFIEL is needed afterwards to
      // remove the linked certificate and key rows.
      EmpresaFIELModel objDelete = get(Value);
      result = this._firmaRepository.delete(Value);
      // The certificate and key rows are removed only when the repository reports that the record
      // was deleted.
      if (result) {
        string IdF = objDelete.IdEmpresaFIEL;
        _cerService.delete(IdF);
        _keyService.delete(IdF);
      }
      return result;
    }

    /// <summary>
    /// Eliminar todos los registros en la base de datos
    /// </summary>
    /// <returns></returns>
    public bool deleteAll() { return this._firmaRepository.deleteAll(); }

    /// <summary>
    /// Obtener un objeto por su id unico de la base de datos
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public EmpresaFIELModel get(string id) {
      EmpresaFIEL resul =  this._firmaRepository.findOne(id);
      // If findOne finds nothing, the result is passed straight to the mapper.
      return resul.MapingEntitiesToModel();
    }

    /// <summary>
    /// Obtener un objeto por su id unico de la base de datos
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public async Task<EmpresaFIELModel> getAsync(string id) {
      EmpresaFIEL firma = await _firmaRepository.findOneAsync(id);
      return firma.MapingEntitiesToModel();
    }

    /// <summary>
    /// Obtener todos los registros de la base de datos
    /// </summary>
    /// <returns></returns>
    public IEnumerable<EmpresaFIELModel> getAll() {
      var resuls = this._firmaRepository.findAll();
      return resuls.MapingIEnumerableEntitiesToModel();
    }

    /// <summary>
    /// Actualizar un registro en la base de datos
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public bool update(EmpresaFIELModel value) {
      if (value == null)
        throw new ArgumentNullException("value");
      EmpresaFIEL res = FirmaExtension.MapingModelToEntity(value);
      return this._firmaRepository.update(res);
    }
    
    /// <summary>
    /// Busqueda de registros por una consulta SQL automatica
    /// </summary>
    /// <param name="parametrosBusquedaSQLEmpresa"></param>
    /// <param name="orderBy"></param>
    /// <param name="desde"></param>
    /// <param name="hasta"></param>
    /// <returns></returns>
    public IEnumerable<EmpresaFIELModel> FindAll(ParametrosBusquedaSQL parametrosBusquedaSQLEmpresa, string orderBy = null, int desde = 0, int hasta = 100) {
      ParametrosBusquedaSQL _parametrosBusquedaSQL = parametrosBusquedaSQLEmpresa;
      IEnumerable<EmpresaFIEL> _empresaDBs = _firmaRepository.findAll();
      // With automatic search, a record matches when RFC or RazonSocial contains Empresa, ignoring
      // case. A null Empresa matches every record. For example, "abc" matches an RFC of "XABC123".
      if (_parametrosBusquedaSQL.IsAutomatico) {
        _empresaDBs = _empresaDBs.Where(x => _parametrosBusquedaSQL.Empresa == null ? (x.RFC).Contains("") : x.RFC.ToUpper().Contains(_parametrosBusquedaSQL.Empresa.ToUpper()) || (_parametrosBusquedaSQL.Empresa == null ? (x.RazonSocial).Contains("") : x.RazonSocial.ToUpper().Contains(_parametrosBusquedaSQL.Empresa.ToUpper())));
      }
      // The results are always sorted by RFC. The orderBy, desde and hasta parameters are not
      // used, so every matching record is returned.
      List<EmpresaFIEL> result = _empresaDBs.OrderBy(x => x.RFC).ToList();
      return result.MapingIEnumerableEntitiesToModel();
    }
  }
}
