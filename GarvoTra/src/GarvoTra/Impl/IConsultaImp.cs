/*
 * Exposes a token string, a User and a Contratacion list.
 */
using DrariVex;
using System.Collections.Generic;

namespace GarvoTra.Impl
{
    public interface IConsultaImp
    {
        string getToken();

        User getUser();

        List<Contratacion> getContrataciones();
    }
}
