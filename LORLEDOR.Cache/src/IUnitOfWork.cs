using System;

namespace LORLEDOR.Cache
{
    /// <summary>
    /// A cache session whose changes are kept by Commit.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        void BeginTransaction();

        void Commit();
    }
}
