using System;
using System.Collections.Generic;
using System.Data;
using AccesoDatos.src.Contratos.Certificados;
using AccesoDatos.src.Repositorios.Certificados;
using Common.src.Entidades.Certificados;
using Common.src.Model.Certificados;
using Common.src.Utilerias;
using Negocio.Contractos;
using Negocio.src.Contratos.Certificados;
using Negocio.src.Mappers.Certificados;

namespace Negocio.src.Servicio.Certificados {
  /// <summary>
  /// Service that keeps private-key rows; FirmaService adds and deletes them, linked by the signing
  /// record id.
  /// </summary>
  public class KeyService : IKeyService, IMasterService<KeyModel> {
    IKeyRepository _keyRepository;
    /// <summary>
    /// Servicio que consume el repositorio de datos
    /// </summary>
    /// <param name="connection">Conexion SQLite</param>
    /// <param name="keyRepository">Repositorio de acceso a datos para el Fiel, Key, Cer</param>
    public KeyService(IDbConnection connection,IKeyRepository keyRepository=null) {
      // The connection goes through validarConexion before the default repository is built, and
      // this happens only when no repository is passed in.
      _keyRepository = keyRepository ?? new KeyRepository(ConexionDbUtils.validarConexion(connection));
    }
    /// <summary>
    /// Guardar o agregar una nueva llave a la base de datos
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public int add(KeyModel value) {
      if (value == null)
        throw new ArgumentNullException("value");
      int result = 0;
      // Maps the model to the stored entity, so only the mapped fields reach the repository.
      Key cfdi = value.MapingModelToEntity();
      result = this._keyRepository.add(cfdi);
      return result;
    }
    /// <summary>
    /// Eliminar un elemento de la base de datos
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    public bool delete(string Value) {
      // FirmaService calls this with the signing record id, so the value it passes is an IdFirma
      // and not a key's own id.
      return this._keyRepository.delete(Value);
    }
    /// <summary>
    /// Eliminar todos los registros en la base de datos
    /// </summary>
    /// <returns></returns>
    public bool deleteAll() {
      return this._keyRepository.deleteAll();
    }
    /// <summary>
    /// Obtener un objeto por su id unico de la base de datos
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public KeyModel get(string id) {
      Key key = this._keyRepository.findOne(id);
      // If findOne finds nothing, the result is passed straight to the mapper.
      return key.MapingEntitiesToModel();

    }
    /// <summary>
    /// Obtener todos los registros de la base de datos
    /// </summary>
    /// <returns></returns>
    public IEnumerable<KeyModel> getAll() {  
      var resuls = this._keyRepository.findAll();
      return resuls.MapingIEnumerableEntitiesToModel();
    }
    /// <summary>
    /// Actualizar un registro en la base de datos
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public bool update(KeyModel value) {
      if (value == null)
        throw new ArgumentNullException("value");
      // The whole model is mapped and passed on, so it must carry the id of the row to update.
      var res = value.MapingModelToEntity();
      return _keyRepository.update(res);
    }
   

  }
}
