using BELLARIAExportLib;

namespace CommonLibrary
{
    /// <summary>How the mails of a scope carry their reports: the export each report is written with.</summary>
    public class MailContentSettings
    {
        public ExportParameter ExportParameter { get; set; } = new ExportParameter();

        public static MailContentSettings Load(bool global, string scope)
        {
            return new MailContentSettings();
        }
    }
}
