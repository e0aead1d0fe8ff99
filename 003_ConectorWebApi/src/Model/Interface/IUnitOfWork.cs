/*
 * Disposable unit of work whose asynchronous Commit reports its outcome as a bool.
 */
using System;
using System.Threading.Tasks;

namespace ConectorWebApi.Model.Interface
{
    public interface IUnitOfWork : IDisposable
    {
        Task<bool> Commit();
    }
}
