/*
 * Holds one instrument row for a report, with every field a plain string; the constructor's name
 * argument is stored in Model.
 */
namespace Manager.Database.Reports
{
    public class InstrumentReport
    {
        public InstrumentReport(string name, string serial, string user, string date)
        {
            this.Model = name;
            this.Serial = serial;
            this.User = user;
            this.Date = date;
        }
        public string Model { get; set; }

        public string User { get; set; }

        public string Serial { get; set; }

        public string Date { get; set; }
    }
}
