/*
 * Links a user to a registered product through references and ids for the user, distributor and
 * product. It also holds a serial number, license key, registration period and quota months.
 * Products and Users lists sit beside the single User and Product references.
 */
using System;
using System.Collections.Generic;

namespace Ion.Cloud.Service.Models.WebApi
{
    public class UserProduct
    {
        public Guid? Id { get; set; }

        public Guid UserId { get; set; }
        public User User { get; set; }
        public User Distributer { get; set; }
        public Guid ProductId { get; set; }
        public string ProductNumber { get; set; }
        public Product Product { get; set; }

        public string SerialNumber { get; set; }
        public string LicenseKey { get; set; }
        public DateTime RegistrationDateFrom { get; set; }
        /// <summary>
        /// Nullable, while RegistrationDateFrom is not, so a registration can lack an end date but
        /// always has a start value.
        /// </summary>
        public DateTime? RegistrationDateTo { get; set; }

        public List<Product> Products { get; set; }
        public List<User> Users { get; set; }
        public string DistributerCode { get; set; }
        public int? QuotaMonths { get; set; }
        
        /// <summary>
        /// Stays null unless set.
        /// </summary>
        public DateTime? OwnershipCanceled { get; set; }
    }
}
