/*
 * Declares two settable boolean flags, enableUsers and enableGuest, for authentication settings.
 */
namespace BrivaTia.v200.Concretes
{
    public interface IAuthenticationParam
    {
        bool enableUsers { get; set; }
        bool enableGuest { get; set; }
    }
}
