/*
 * Holds an integer status value together with an optional error.
 */
using Ion.Cloud.Service.Models.WebApi;

namespace Ion.Cloud.WebApi.Models
{
    public class IonStatus
    {
		public int Value { get; set; }

		public IonError Error { get; set; }

		/// <summary>
		/// Leaves Error null; the two-argument constructor runs this first, then sets Error.
		/// </summary>
		public IonStatus(int status)
		{
			this.Value = status;
		}

		public IonStatus(int status, IonError error) : this(status)
		{
			this.Error = error;
		}
	}
}
