using System;
using System.IO;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Tools.Results;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface IObsoleteAPatProjectParser
    {
        /// <summary>
        /// Translates an exported aPAT archive; the callback receives (done, total).
        /// </summary>
        Result<IciProject> TranslateAPatFile(FileInfo projectFileIn, Action<int, int> progressCallBack);
    }
}
