// Plain stand-in for the account sign-in service client (WSISO): a sign-in service is not
// rebuilt, so every login is refused and every call that needs a session fails.
using System;

namespace WSISO.src
{
    public class Credenciales
    {
        public string email { get; set; }
        public string password { get; set; }
        public string client { get; set; }
    }
}

namespace WSISO.src.Impl.Contractos
{
    public interface IISOAcountImpl
    {
        ILoginImpl login(Credenciales credenciales);
        void logout(string token);
        IMeImpl detalle(string token);
        IAPIKeyImpl apiKeyInclude(string token);
    }

    public interface ILoginImpl
    {
        bool getIsEstatus();
        string getToken();
        string getTokenRefresh();
        int? getTiempoExperirar();
        string getMensaje();
    }

    public interface IMeImpl
    {
        string getCorreo();
    }

    public interface IAPIKeyImpl
    {
        string getID();
        string getKey();
    }
}

namespace WSISO.src.Impl
{
    using WSISO.src.Impl.Contractos;

    public class ISOAcountImpl : IISOAcountImpl
    {
        private const string RECHAZO = "El servicio de cuentas no está disponible: acceso rechazado";

        public ILoginImpl login(Credenciales credenciales)
        {
            return new LoginRechazado();
        }

        public void logout(string token)
        {
            throw new UnauthorizedAccessException(RECHAZO);
        }

        public IMeImpl detalle(string token)
        {
            throw new UnauthorizedAccessException(RECHAZO);
        }

        public IAPIKeyImpl apiKeyInclude(string token)
        {
            throw new UnauthorizedAccessException(RECHAZO);
        }

        private class LoginRechazado : ILoginImpl
        {
            public bool getIsEstatus() { return false; }
            public string getToken() { return null; }
            public string getTokenRefresh() { return null; }
            public int? getTiempoExperirar() { return null; }
            public string getMensaje() { return RECHAZO; }
        }
    }
}
