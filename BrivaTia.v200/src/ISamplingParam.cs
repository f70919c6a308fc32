/*
 * Declares two boolean sampling switches and two integer flow values, all read-write and with no
 * range enforced.
 */
namespace BrivaTia.v200.Concretes
{
    public interface ISamplingParam
    {
        bool pumpStartup
        { get; set; }

        bool stopDisable
        { get; set; }

        int customerFlowScalar
        { get; set; }

        int customerFlowOffset
        { get; set; }
    }
}
