/*
 * Extends IMasterService<T> with listing and maintenance operations, where C carries the search
 * filter and D is the row type returned. findAllWhere uses desde 0 and hasta 100 when those
 * arguments are omitted.
 */
using Common.src.Entidades;
using Negocio.Contractos;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    public interface IMasterServiceCondicionListados<T, C, D> :
        IMasterService<T>
        {
        IEnumerable<D> findAllWhere(C ParametrosBusquedaSQL, string orderBy = null,int desde=0, int hasta=100);
        int count(C ParametrosBusquedaSQL, string orderBy = null);
        bool isExist(string value);
        bool deleteCascade();
        bool deleteCascade(string uuid);
        bool deleteCascadeCFDI(string uuid);
    }
}
