/*
 * Moves tokens between TokensModel and Tokens entities stored through ITokensRepository. add and
 * update stamp a creation time and set expiry to that time plus value.Segundos, or 1800 seconds
 * when Segundos is null. getFirst reads the first stored row and decrypts its token and refresh
 * token with EncryptAESHelp.DecryptKey before returning them. Of the interface members, only add,
 * deleteAll, getFirst and update reach the repository.
 */
using AccesoDatos.src.Contratos.Auth;
using AccesoDatos.src.Repositorios.Auth;
using Common.src.Entidades.Auth;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Models.Auth;
using System.Collections.Generic;
using System.Data;

namespace Negocio.src.Servicio.Auth
{
    public class TokenService : ITokensService
    {
        private readonly IDbConnection _connection;
        private readonly Configuracion configuracion;
        private readonly ITokensRepository _tokensRepository;

        public TokenService(IDbConnection connection, Configuracion configuracion, ITokensRepository tokensRepository = null)
        {
            _connection = connection;
            this.configuracion = configuracion;
            // When no repository is injected, a TokensRepository is built on the same connection
            // and configuration.
            _tokensRepository = tokensRepository ?? new TokensRepository(connection, configuracion);
        }

        public int add(TokensModel value)
        {
            // Creation and expiry each read DateTime.Now separately, in local time. With Segundos
            // = 60 the expiry is about 60 seconds after FechaCreacion; with Segundos null it is
            // 1800 seconds, or 30 minutes. The token strings are passed as given, and the
            // repository's return value becomes the result.
            int id = this._tokensRepository.add(new Tokens { Token = value.Token, TokenRefresh = value.TokenRefresh, FechaCreacion = System.DateTime.Now, FechaExpiracion = System.DateTime.Now.AddSeconds(value.Segundos == null ? 1800 : (int)value.Segundos), IdAutenticacion = value.IdAutenticacion });

            return id;
        }
        public bool delete(string uuid)
        {
            throw new System.NotImplementedException();
        }
        public bool deleteAll()
        {
            bool correcto = this._tokensRepository.deleteAll();
            return correcto;
        }
        public TokensModel get(string id)
        {
            throw new System.NotImplementedException();
        }
        public IEnumerable<TokensModel> getAll()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Returns null when the repository finds no row, so callers must check before reading the
        /// tokens.
        /// </summary>
        public TokensModel getFirst()
        {
            TokensModel tokenModel = null;

            Tokens token = this._tokensRepository.findFirst();

            if (token != null)
            {
                tokenModel = new TokensModel
                {
                    Token = EncryptAESHelp.DecryptKey(token.Token),
                    TokenRefresh = EncryptAESHelp.DecryptKey(token.TokenRefresh),
                    FechaCreacion = token.FechaCreacion,
                    FechaExpiracion = token.FechaExpiracion,
                    IdAutenticacion = token.IdAutenticacion,
                };
            }

            return tokenModel;
        }

        /// <summary>
        /// A null value returns false without touching the repository. The times here come from
        /// DateTime.UtcNow, so updated rows carry UTC dates. Which row is changed is decided by the
        /// repository from the entity fields.
        /// </summary>
        public bool update(TokensModel value)
        {
            bool correcto = false;

            if (value != null)
            {
                var segundos = value.Segundos;

                Tokens tokens = new Tokens
                {
                    Token = value.Token,
                    TokenRefresh = value.TokenRefresh,
                    FechaCreacion = System.DateTime.UtcNow,
                    FechaExpiracion = System.DateTime.UtcNow.AddSeconds(segundos == null ? 1800 : (int)segundos),
                    IdAutenticacion = value.IdAutenticacion,
                };

                correcto = this._tokensRepository.update(tokens);
            }


            return correcto;
        }
    }
}
