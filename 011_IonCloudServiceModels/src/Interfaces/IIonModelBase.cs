/*
 * Identity and metadata shared by stored items: cloud id, optional timestamps, project key, path
 * and name.
 */
using System;

namespace Ion.Cloud.Service.Models.Interfaces
{
    public interface IIonModelBase
    {
        string CloudId { get; set; }
        DateTime? Created { get; set; }
        DateTime? Modified { get; set; }
        string ProjectKey { get; set; }
        string Path { get; set; }

        string Name { get; set; }
    }
}
