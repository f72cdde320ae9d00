/*
 * Collects download and upload errors into one text report. Either constructor stores the overall
 * error code plus the error lists, taken from a project or from an explicit holder list. It then
 * calls GetErrorBuilder, so ErrorBuilder is filled right after construction. That text holds a
 * header line for the overall code when it is not None, then one line per listed error. Each list
 * formatter also changes a None overall code to NotParsedInstrumentData when its list has entries.
 */
using Manager.Main.ApplicationStructureTranslator;
using Manager.Util;
using Manager.WindowsComponents;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp;
using ResourceDealer.Properties;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Manager.Main.Communication
{
  public class ErrorHandlerHelper
  {
    public StringBuilder ErrorBuilder { get; set; } = new StringBuilder();

    public List<TrBaseStructureErrorHolder> ListBaseStructureErrorHolder { get; set; }

    public List<GeneralError> GeneralErrors { get; set; }

    public List<PossitionError> PossitionErrors { get; set; }

    public GeneralDownloadUploadErrors GeneralDownloadUploadErrors { get; set; }

    /// <summary>
    /// A null project leaves both lists null, and the formatters treat a null list as empty.
    /// </summary>
    public ErrorHandlerHelper(BaseStructureProject project, GeneralDownloadUploadErrors error)
    {
      this.GeneralDownloadUploadErrors = error;
      this.GeneralErrors = project?.GeneralErrorsList;
      this.PossitionErrors = project?.PositionErrorList;

      GetErrorBuilder();
    }

    public ErrorHandlerHelper(List<TrBaseStructureErrorHolder> errors, GeneralDownloadUploadErrors error)
    {
      this.ListBaseStructureErrorHolder = errors;
      this.GeneralDownloadUploadErrors = error;

      GetErrorBuilder();
    }

    /// <summary>
    /// Appends to the shared ErrorBuilder, not a fresh one, so calling it again after construction
    /// adds the whole report a second time. The header is chosen from the overall code before the
    /// lists are scanned. A code changed by the formatters therefore shows in the property but not
    /// in this text.
    /// </summary>
    public StringBuilder GetErrorBuilder()
    {
      if (GeneralDownloadUploadErrors != GeneralDownloadUploadErrors.None)
      {
        this.ErrorBuilder.AppendLine(GeneralDownloadUploadErrors.ToFormatedString());
      }

      ErrorBuilder.Append(getErrors(GeneralErrors));
      ErrorBuilder.Append(getErrors(PossitionErrors));
      ErrorBuilder.Append(getErrors(ListBaseStructureErrorHolder));

     return ErrorBuilder;
    }

    private StringBuilder getErrors(List<TrBaseStructureErrorHolder> errors)
    {
      StringBuilder sb = new StringBuilder();

      if (errors == null)
      {
        return sb;
      }
      // Marks the overall result as failed when errors exist but no code was set yet.
      if (errors.Count != 0 && GeneralDownloadUploadErrors == GeneralDownloadUploadErrors.None)
      {
        GeneralDownloadUploadErrors = GeneralDownloadUploadErrors.NotParsedInstrumentData;
      }

      foreach (var item in errors)
      {
        sb.AppendLine($"{ErrorMessages.GeneralError} --> {item.Error.ToFormatedString()}");
      }

      return sb;
    }

    private StringBuilder getErrors(List<GeneralError> errors)
    {
      StringBuilder sb = new StringBuilder();

      if (errors == null)
      {
        return sb;
      }
      if (errors.Count != 0 && GeneralDownloadUploadErrors == GeneralDownloadUploadErrors.None)
      {
        GeneralDownloadUploadErrors = GeneralDownloadUploadErrors.NotParsedInstrumentData;
      }

      foreach (var item in errors)
      {
        sb.AppendLine($"{ErrorMessages.GeneralError} --> {item.Error}");
        // Exception text goes on an indented second line only when present, so an error with empty
        // ExceptionText yields a single line.
        if (!string.IsNullOrEmpty(item.ExceptionText)) sb.AppendLine($"    {ErrorMessages.ExceptionText} --> {item.ExceptionText}");
      }

      return sb;
    }

    private StringBuilder getErrors(List<PossitionError> errors)
    {
      StringBuilder sb = new StringBuilder();

      if (errors == null)
      {
        return sb;
      }
      if (errors.Count != 0 && GeneralDownloadUploadErrors == GeneralDownloadUploadErrors.None)
      {
        GeneralDownloadUploadErrors = GeneralDownloadUploadErrors.NotParsedInstrumentData;
      }
      

      foreach (var item in errors)
      {
        sb.AppendLine($"{ ErrorMessages.PositionError} --> {item.Error}");
        if (!string.IsNullOrEmpty(item.ExceptionText)) sb.AppendLine($"    {ErrorMessages.ExceptionText} --> {item.ExceptionText}");
      }

      return sb;
    }


  }
}
