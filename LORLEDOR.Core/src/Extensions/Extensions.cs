namespace LORLEDOR.Core.Extensions
{
    // The files import this namespace; nothing in it is called.
    internal static class CoreExtensions
    {
    }
}
