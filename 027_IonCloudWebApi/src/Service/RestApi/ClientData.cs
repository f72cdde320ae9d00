namespace Ion.Cloud.Service.RestApi
{
    /// <summary>
    /// One contact (client, location or responsible person) as the cloud keeps it; ParameterId
    /// tells which contact list it belongs to.
    /// </summary>
    public class ClientData
    {
        public int ParameterId { get; set; }
        public string Organization { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string LocationNumber { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string EnrolmentNumber { get; set; }
        public string BranchNumber { get; set; }
        public string Position { get; set; }
        public string ClientNumber { get; set; }
    }
}
