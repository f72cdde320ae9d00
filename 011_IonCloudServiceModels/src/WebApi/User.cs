/*
 * Serializable user record with identity, contact and password fields, quota totals, profile and
 * dashboard flags, paging state and distributor links.
 */
using System;
using System.Collections.Generic;

namespace Ion.Cloud.Service.Models.WebApi
{
    [Serializable]
    public class User
    {
        public Guid? Id { get; set; }
        public string UrlKey { get; set; }
        public string UserObjectId { get; set; }
        public string UserCode { get; set; }
        public string Email { get; set; }

        public bool ChangePassword { get; set; }
        public string Password { get; set; }
        public string OldPassword { get; set; }

        public string DisplayName { get; set; }
        public string Country { get; set; }
        public bool IsProductOwner { get; set; }
        /// <summary>
        /// Non-nullable, so both read 0 when absent.
        /// </summary>
        public long TotalQuota { get; set; }
        public long UsedQuota { get; set; }

        public bool HasIdentityProviderLogin { get; set; }
        public bool ShowProfilePublictity { get; set; }
        public bool DashboardShowRecentFiles { get; set; }
        public bool DashboardShowRegisteredProducts { get; set; }
        public bool IsBetaUser { get; set; }
        public bool IsNewUser { get; set; }

        public bool CanModify { get; set; }

        public int CurrentPage { get; set; }
        /// <summary>
        /// RowsPerPage defaults to 50 when not supplied, while CurrentPage and NumberOfPages
        /// default to 0.
        /// </summary>
        public int RowsPerPage { get; set; } = 50;
        public string SortingProperty { get; set; }
        public string SortingDirection { get; set; }
        public int NumberOfPages { get; set; }

        /// <summary>
        /// Holds more User records of the same type; stays null unless supplied.
        /// </summary>
        public List<User> UserDistributers { get; set; }
        public bool IsDestinationJoined { get;  set; }
    }
}
