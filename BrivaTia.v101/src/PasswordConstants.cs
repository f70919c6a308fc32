/*
 * Plain holder of three settable values with no change notifications.
 */
namespace BrivaTia.v101.Concretes
{
    public class PasswordConstants
    {
        public int scalar { get; set; }
        public int offset { get; set; }
        public byte xor { get; set; }
    }
}
