namespace EltaVik.Interfaces
{
    /// <summary>
    /// Postal address with free text fields and an optional link to a selected postal code row.
    /// </summary>
    public interface IAddress
    {
        /// <summary>
        /// Can be used when a address was selected by the "AddressPostalSelectionToken"
        /// Keep this value at 0 when field on UI is empty 
        /// </summary>
        public int AddressPostalCodeId { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string ZipCode { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string CountryName { get; set; }
        public int CountryId { get; set; }
    }

    /// <summary>
    /// Adds ids for local government and county.
    /// </summary>
    public interface IAddressFull : IAddress
    {
        /// <summary>
        /// No known use-case so far
        /// </summary>
        public int LocalGovernmentId { get; set; }
        /// <summary>
        /// No known use-case so far
        /// </summary>
        public int CountyId { get; set; }
    }
}
