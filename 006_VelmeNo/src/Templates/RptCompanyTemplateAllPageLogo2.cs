/*
 * Builds a generic DevExpress report template that prints the caller's company contact details,
 * logo and report title in the page header and footer bands, with report rows taken from an
 * enumerable of T. Assigning the template data copies its text fields and logo bytes onto the
 * designer-created controls, while the constructor loads three SVG icons.
 */
#pragma warning disable CS0108
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace VelmeNo.Templates;

public partial class RptCompanyTemplateAllPageLogo2<T> : XtraReport, IStreamReport<T>
{
    private ReportTemplateData _reportData;
    public ReportTemplateData _ReportTemplateData
    {
        get
        {
            return _reportData;
        }
        set
        {
            this._reportData = value;
            // A null value sets every text label to null, clearing the designer placeholder text.
            this.lAddress.Text = value?.Address;
            this.xrClinicName.Text = value?.ClinicName;
            this.xrLabel7.Text = value?.Email;
            this.xrPhone.Text = value?.Phone;
            this.lReceiver.Text = value?.Receiver;
            this.lReportName.Text = value?.ReportName;
            // The year is read when the data is assigned, not when the report is printed.
            this.xrCopyright.Text = "Copyright © " + DateTime.Now.Year.ToString("");

            this.xrClinicLogo.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(value?.ClinicLogoBytes);
        }
    }
    public RptCompanyTemplateAllPageLogo2()
    {
        InitializeComponent();

        // These assignments need InitializeComponent to have run first, since it creates the
        // picture boxes.
        xrPictureBox1.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.address_template_ImageSource);
        xrPictureBox2.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.phone_template_ImageSource);
        xrPictureBox3.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource("svg", Properties.Resources.mail_template_ImageSource);
    }

    public void SetDataSource(IEnumerable<T> dt)
    {
        // Replaces any earlier data source.
        this.DataSource = dt;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
