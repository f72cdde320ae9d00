/*
 * Base container shared by the raw download models: a list of instruments and a list of raw
 * entries of type TRawListObj, both starting empty, plus the download error, data region and file
 * version.
 */
using System.Collections.Generic;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.BaseStructures;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;

public class RawDataBase<TRawListObj>
{
    public List<StructureInstrument> StructureInstruments { get; set; } = new List<StructureInstrument>();
    public List<TRawListObj> ObjectList { get; set; } = new List<TRawListObj>();

    public GeneralDownloadUploadErrors DownloadError { get; set; }

    public EuroLinkRawDataRegion DataRegion { get; set; }

    public int FileVersion { get; set; }
}
