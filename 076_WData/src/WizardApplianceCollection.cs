/*
 * A DataSet that, after the base disposal, also disposes each of its tables.
 */
using System.Data;

namespace WData
{
	public class WizardApplianceCollection : DataSet
	{
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			foreach (DataTable table in Tables)
			{
				table.Dispose();
			}
		}
	}
}
