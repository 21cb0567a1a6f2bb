/*
 * Represents a client's license for one application, with a device limit, a validity window, the
 * issuer and trial settings, and builds one from a data reader row.
 */
using LicensingAPI_Logic.Enums;
using EltaVik.Interfaces;
using Conversions = ZalraVia.Conversions;


namespace LicensingAPI_Logic.Entities
{
    public class License : IDeleteable, IBaseClass
    {
        public int LicenseId { get; set; }
        public int ClientId { get; set; }
        public int ApplicationId { get; set; }
        public int MaxDeviceCount { get; set; }
        public int UsedDevices { get; set; }
        public DateTime LicenseStartDate { get; set; }
        public DateTime LicenseEndDate { get; set; }

        /// <summary>
        /// CreationDate is not set by the constructor and stays DateTime.MinValue until it is
        /// assigned or read from a row.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public bool Active { get; set; } = true;
        public LicenseIssuedByEnum IssuedBy { get; set; }
        public bool AllowTrial { get; set; }
        public DateTime TrialStartDate { get; set; }
        public int TrialDays { get; set; }

        public License()
        {
            // New licenses allow 5 devices, run one year from now and give a 10-day trial starting
            // now; DateTime.Now is read separately for each date, so the end can fall a few ticks
            // more than one year after the start.
            MaxDeviceCount = 5;
            LicenseStartDate = DateTime.Now;
            LicenseEndDate = DateTime.Now.AddYears(1);
            TrialStartDate = DateTime.Now;
            TrialDays = 10;
        }

        public string GetId()
        {
            return LicenseId.ToString();
        }
        
        public static License GetObjByDataReader(System.Data.IDataReader dr)
        {
            // LicenseEndDate alone passes DateTime.MinValue as the second ToDateTime argument,
            // where the other dates pass DateTime.Now; IssuedBy is cast from an int with no range
            // check.
            return new License()
            {
                ClientId = Conversions.Extensions.ToInt(dr["ClientId"]),
                LicenseId = Conversions.Extensions.ToInt(dr["LicenseId"]),
                MaxDeviceCount = Conversions.Extensions.ToInt(dr["MaxDeviceCount"]),
                UsedDevices = Conversions.Extensions.ToInt(dr["UsedDevices"]),
                CreationDate = Conversions.Extensions.ToDateTime(dr["CreationDate"], DateTime.Now),
                LicenseStartDate = Conversions.Extensions.ToDateTime(dr["LicenseStartDate"], DateTime.Now),
                Active = Conversions.Extensions.ToBooleanFromDatabase(dr["Active"]),
                IssuedBy = (LicenseIssuedByEnum) Conversions.Extensions.ToInt(dr["IssuedBy"]),
                LicenseEndDate = Conversions.Extensions.ToDateTime(dr["LicenseEndDate"], DateTime.MinValue),
                ApplicationId = Conversions.Extensions.ToInt(dr["ApplicationId"]),
                AllowTrial = Conversions.Extensions.ToBooleanFromDatabase(dr["AllowTrial"]),
                TrialDays = Conversions.Extensions.ToInt(dr["TrialDays"]),
                TrialStartDate = Conversions.Extensions.ToDateTime(dr["TrialStartDate"], DateTime.Now),
            };
        }
    }
}
