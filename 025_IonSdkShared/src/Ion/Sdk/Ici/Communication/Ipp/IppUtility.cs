using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Ion.Sdk.Shared;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    public static class IppUtility
    {
        /// <summary>
        /// The application commands the program sends over IPP. Listings answer with tagged rows
        /// (PROJECT=, XMLFILE=, AUTOTEST=, OPENED= for projects; F= and D= for folders); the
        /// calibration reminder status answers STATUS=0|1, PERIOD=months and TEXT=hex of UTF-8.
        /// </summary>
        public static class Commands
        {
            public static IppCommand CreateGetListOfProjectsCommand()
                => Query("FILES_DIR");

            public static IppCommand CreateGetFileListCommand(string folder)
                => Query("DIR", "F=" + folder);

            public static IppCommand CreateSetDateTimeOnTheInstrumentCommand(DateTime dateTime)
                => Action("SET_TIME", "D=" + dateTime.ToString(DateTimeFormat.LongDateTime, CultureInfo.InvariantCulture));

            /// <summary>
            /// Marks the instrument as calibrated now.
            /// </summary>
            public static IppCommand CreateSetCalibrationDateTimeOnTheInstrumentCommand()
                => Action("CAL_DATE", "D=" + DateTime.Now.ToString(DateTimeFormat.LongDateTime, CultureInfo.InvariantCulture));

            public static IppCommand CreateSetCalibrationPeriodCommand(int months)
                => Action("CAL_PERIOD", "P=" + months.ToString(CultureInfo.InvariantCulture));

            /// <summary>
            /// The text goes as hex of its UTF-8 bytes, so ';' and '=' in it cannot break the
            /// command.
            /// </summary>
            public static IppCommand CreateSetCalibrationReminderTextCommand(string text)
                => Action("CAL_TEXT", "T=" + string.Concat(Encoding.UTF8.GetBytes(text ?? string.Empty).Select(b => b.ToString("X2"))));

            public static IppCommand CreateSetCalibrationReminderCommand(bool enable)
                => Action("CAL_REMINDER", "E=" + (enable ? "1" : "0"));

            public static IppCommand CreateGetCalibrationReminderStatusCommand()
                => Query("CAL_STATUS");

            public static IppCommand CreateSetCalibrationReminderTestCommand()
                => Action("CAL_REMINDER_TEST");

            public static IppCommand CreateUploadLicenseCommand(string licence)
                => Action("KEYADD", "K=" + licence);

            public static IppCommand CreateRemoveLicenseCommand(int licencePositionIndex)
                => Action("KEYDELETE", "I" + licencePositionIndex.ToString(CultureInfo.InvariantCulture));

            public static IppCommand CreateSetActiveLicenceCommand(int licencePositionIndex)
                => Action("KEYACTIVE", "I" + licencePositionIndex.ToString(CultureInfo.InvariantCulture));

            public static IppCommand CreateDeleteDirectoryAllCommand(string directoryName)
                => Action("DIR_DELETE_ALL", "F=" + directoryName);

            private static IppCommand Query(string name, params string[] arguments)
                => new IppCommand(name, arguments, IppCommandResultType.TaggedValues, IppCommandErrorType.ReturnErrorNumber);

            private static IppCommand Action(string name, params string[] arguments)
                => new IppCommand(name, arguments, IppCommandResultType.NoValue, IppCommandErrorType.ReturnErrorNumber);
        }
    }
}
