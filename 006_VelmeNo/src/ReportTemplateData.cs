namespace VelmeNo
{
    /// <summary>
    /// The company data a report template prints in its header and footer.
    /// </summary>
    public class ReportTemplateData
    {
        public string ClinicName { get; set; }
        public byte[] ClinicLogoBytes { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string ReportName { get; set; }
        public string Receiver { get; set; }
    }
}
