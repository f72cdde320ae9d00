/*
 * Declares reading instruments from legacy files and parsing EUL and PatLinkPro files, each
 * returning a Result that carries the produced FileInfo or StructureInstrument. profileCode is
 * required for full EUL parsing but optional for structure-only parsing.
 */
using System;
using System.IO;
using Ion.Tools.Results;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models;

namespace IxvoTro.StructureTranslator.SdkAggregator.Interfaces
{
    public interface ISdkLegacyAggregatorFactory
    {
        Result<StructureInstrument> GetInstrumentsFromFile(FileInfo fileIn);
        Result<FileInfo> ParseFullEulFile(FileInfo fileIn, string profileCode, FileInfo targetFile = null);
        Result<FileInfo> ParsePatLinkProFile(FileInfo fileIn, FileInfo targetFile = null);
        Result<FileInfo> ParseStructureOnlyEulFile(FileInfo fileIn, string profileCode = null, FileInfo targetFile = null);

        /// <summary>
        /// This overload returns the StructureInstrument through an out parameter and has no
        /// profileCode; its attribute steers callers to the overload above.
        /// </summary>
        [Obsolete("Will be deprecated soon! Please use ParseStructureOnlyEulFile(FileInfo fileIn, string profileCode = null, FileInfo targetFile = null) instead!")]
        Result<FileInfo> ParseStructureOnlyEulFile(FileInfo fileIn, out StructureInstrument structureInstrument, FileInfo targetFile = null);
    }
}
