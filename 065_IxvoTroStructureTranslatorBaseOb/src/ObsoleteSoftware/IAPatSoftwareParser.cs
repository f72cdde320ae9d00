/*
 * Declares parsing of an Android Pat project file into a BaseStructureProject, returned in a tuple
 * alongside a GeneralDownloadUploadErrors value.
 */
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;

namespace IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware
{
    public interface IAPatSoftwareParser
    {
        (GeneralDownloadUploadErrors generalError,BaseStructureProject project) ParseAndroidPatProject(System.IO.FileInfo projectFileIn);
       
    }
}
