/*
 * Builds a report layout, then fills it per use: the setter copies clinic name, logo, contact
 * details and report title from a ReportTemplateData into the header and bottom-margin controls,
 * and SetDataSource binds a sequence of T as the rows. The icon picture boxes exist only after
 * InitializeComponent runs.
 */
namespace VelmeNo.PatientReports
{
    using DevExpress.XtraReports.UI;
    using System.Collections.Generic;

    /// <summary>
    /// Light company report template with the clinic logo on the first page
    /// </summary>
    public partial class RptCompanyLightTemplateFirstPageLogo<T> : XtraReport, IStreamReport<T>
    {
        public RptCompanyLightTemplateFirstPageLogo()
        {
            InitializeComponent();
            // These SVG icons sit beside the address, phone and email cells.
            xrPictureBox1_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.address_template_ImageSource);
            xrPictureBox2_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.phone_template_ImageSource);
            xrPictureBox3_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.mail_template_ImageSource);
        }

        private ReportTemplateData _reportData = null;
        public ReportTemplateData _ReportTemplateData
        {
            get => _reportData; set
            {
                _reportData = value;
                // With a null value, every text assignment below receives null through ?., and the
                // logo takes the hidden branch.
                xrClinicName_template.Text = value?.ClinicName;
                if (value?.ClinicLogoBytes is not null)
                    picClinicLogo_template.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(value?.ClinicLogoBytes);
                else
                    picClinicLogo_template.Visible = false;
                xrAddress_template.Text = value?.Address;
                xrEmail_template.Text = value?.Email;
                xrPhone_template.Text = value?.Phone;
                xrReportName_template.Text = value?.ReportName;
            }
        }
        public void SetDataSource(IEnumerable<T> dt)
        {
            // The sequence is stored as given; rows are read when the report builds its document.
            this.DataSource = dt;
        }
    }
}
