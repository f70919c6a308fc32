using LORLEDOR.Core;

namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// A module setting with the DCON commands that read and write it. In a command "{AA}" stands
    /// for the module address (two hex digits) and "{DATA}" for the value text to write.
    /// </summary>
    public interface IDconSetting : ISetting
    {
        string ReadCommand { get; set; }

        string WriteCommand { get; set; }

        /// <summary>
        /// Optional pattern over the reply; the text of its groups, joined, is the value text.
        /// Without it the reply's leading "!AA" or ">" is dropped.
        /// </summary>
        string ReplyPattern { get; set; }
    }
}
