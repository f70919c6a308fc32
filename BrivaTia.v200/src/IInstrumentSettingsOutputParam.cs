/*
 * Groups the output option sets for instrument settings: MSD, CIFS, CSV format and PDF format
 * options.
 */
namespace BrivaTia.v200.Concretes
{
    public interface IInstrumentSettingsOutputParam
    {
        MsdOptions msdOptions { get; set; }
        CIFSOptions cifsOptions { get; set; }
        CsvFormatOptions csvFormatOptions { get; set; }
        PdfFormatOptions pdfFormatOptions { get; set; }
    }
}
