/*
 * Root hands out service objects by interface: callers name an interface type, plus an instrument
 * family or an importing file type where the choice depends on one, and get a newly built
 * implementation, or null when no branch matches. GetObject covers services that do not depend on
 * an instrument. GetInstrumentObject picks an implementation by interface and instrument family.
 * GetObsoleteSoftwareObject picks parsers for imported files. Several branches build their
 * dependencies by calling GetObject themselves. The only shared state is the lazily created
 * singleton, and every successful call returns a new object.
 */
using System;
using IxvoTro;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Interfaces;
using IxvoTro.StructureTranslator.SqliteManipulator;
using IxvoTro.GeneralInterfaces;
using IxvoTro.StructureTranslator.SerialInterface;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces;
using IxvoTro.IppPacketComposer;
using Ion.Translator.SoldeRex;
using Ion.Translator.Base;
using Ion.Translator.TrTrNiDe;
using IxvoTro.BaseStructures.InstrumentsDefinitions;
using Ion.Translator.TrDvDePeM;
using Ion.Translator.TrTrEnNi;
using Ion.Translator.BaseFileOi;
using Ion.Translator.EuLiEul;
using Ion.Translator.PtLiPro;
using Ion.Translator.TrEnNiPe;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware;

namespace IxvoTro.ComRoot
    {
    public class Root
        {
        /// <summary>
        /// Holds the single Root returned by Instance; it is null until Instance is first read and
        /// is never cleared afterwards.
        /// </summary>
        private static Root _instance;

        public static Root Instance
            {
            get
                {
                // The first read of Instance creates the object and later reads return that same
                // object; no lock surrounds this check.
                if (_instance == null)
                    {
                    _instance = new Root();
                    }
                return _instance;
                }
            }

        public T GetObject<T>() where T : class
            {
            // Matching uses exact type equality, so T must be exactly one of the listed
            // interfaces; asking for a concrete class or a derived interface falls through to
            // null.
            Type type = typeof(T);
            if (type == typeof(ISerial))
                {
                // The cast uses as, so if the created object did not implement T the caller would
                // get null rather than an exception.
                return new SerialRepository() as T;
                }
            else
                if (type == typeof(ISqliteManipulator))
                    {
                    return new SqliteCreatorRepository() as T;
                    }
                else
                    {
                   if (type == typeof(IObjectIdTranslatorRepository))
                        {
                        return new BaseObjectTranslatorRepository() as T;
                        }
                    else
                        if (type == typeof(IBaseRegionInstrumentTranslator))
                            {
                            return new BaseRegionInstrumentTranslator() as T;
                            }
                        else
                            if (type == typeof(IIppPacketCmps))
                                {
                                // The composer's encoder comes from a recursive GetObject call,
                                // which reaches the branch below and builds a new
                                // IppPacketEncoderDecoder, so each composer gets its own encoder
                                // instance.
                                return new IppPacketComposer.IppPacketComposer(GetObject<IIppPacketEncoderInterfaces>()) as T;
                                }
                            else
                                if (type == typeof(IIppPacketEncoderInterfaces))
                                    {
                                    return new IppPacketEncoderDecoder() as T;
                                    }
                                else
                                    if (type == typeof(IInstrumentFile))
                                        {
                                        // GetObsoleteSoftwareObject obtains the file reader for
                                        // its parsers through this branch.
                                        return new FileReaderRepository() as T;
                                        }
                    }
              
            // Any type not listed above ends here, so callers must check for null instead of
            // expecting an exception.
            return null;
            }
        // InstrumentDependendRepositories begin
        public T GetInstrumentObject<T>(InstrumentFamily instrumentFamily) where T : class
            {
            // Each branch tests the pair of requested interface and family; for example,
            // IInstrumentSerial with StepContactMeter skips the EurotestXe and DeltaPAT serial
            // branches and reaches the one that builds an EurotestXeSerialRepository.
            Type type = typeof(T);
            if ((type == typeof(IInstrumentSerialSettings)) &&
                    (instrumentFamily == InstrumentFamily.DeltaPAT))
                {
                return new Ion.Translator.TrTrNiDe.InstrumentFamilyDependedSerialSettingsRepository() as T;
                }
            else
                if ((type == typeof(IInstrumentSerialSettings)) &&
                    (instrumentFamily == InstrumentFamily.EurotestXe))
                    {
                    return new Ion.Translator.SoldeRex.InstrumentFamilyDependedSerialSettingsRepository() as T;
                    }
                else
                    if ((type == typeof(IInstrumentSerialSettings)) &&
                        (instrumentFamily == InstrumentFamily.StepContactMeter))
                        {
                        // StepContactMeter shares the SoldeRex serial settings with EurotestXe, so
                        // changing that repository affects both families.
                        return new Ion.Translator.SoldeRex.InstrumentFamilyDependedSerialSettingsRepository() as T;
                        }
                    else
                        if ((type == typeof(IInstrumentSerial)) &&
                            (instrumentFamily == InstrumentFamily.EurotestXe))
                            {
                            // Both EurotestXe and StepContactMeter requests for IInstrumentSerial
                            // build this same SoldeRex serial repository class.
                            return new Ion.Translator.SoldeRex.EurotestXeSerialRepository() as T;
                            }
                        else
                            if ((type == typeof(IInstrumentSerial)) &&
                                (instrumentFamily == InstrumentFamily.DeltaPAT))
                                {
                                return new Ion.Translator.TrTrNiDe.DeltaPatSerialRepository() as T;
                                }
                            else
                                if ((type == typeof(IInstrumentSerial)) &&
                                    (instrumentFamily == InstrumentFamily.StepContactMeter))
                                    {
                                    return new Ion.Translator.SoldeRex.EurotestXeSerialRepository() as T;
                                    }
                                else

                                    if ((type == typeof(IInstrumentFamilyProjectTranslator)) &&
                                        (instrumentFamily == InstrumentFamily.EurotestXe))
                                        {
                                        // The project translator receives a fresh object id
                                        // translator repository built by GetObject.
                                        return new EurotestXeProjectCreatorRepository(GetObject<IObjectIdTranslatorRepository>()) as T;
                                        }
                                    else
                                        if ((type == typeof(IInstrumentFamilyProjectTranslator)) &&
                                            (instrumentFamily == InstrumentFamily.DeltaPAT))
                                            {
                                            return new PatProjectCreatorRepository(GetObject<IObjectIdTranslatorRepository>()) as T;
                                            }
                                        else
                                            if ((type == typeof(IInstrumentFamilyProjectTranslator)) &&
                                                (instrumentFamily == InstrumentFamily.StepContactMeter))
                                                {
                                                // Unlike the EurotestXe and DeltaPAT project
                                                // translators, this repository is built without an
                                                // object id translator repository.
                                                return new StepContactMeterProjectRepository() as T;
                                                }
                                            else
                                                if ((type == typeof(IInstrumentMeasurementAndroidTranslator)) &&
                                                    (instrumentFamily == InstrumentFamily.DeltaPAT))
                                                    {
                                                    return new DeltaPatAndroidTanslatorRepository() as T;
                                                    }
                                                else
                                                    if ((type == typeof(IInstrumentMeasurementAndroidTranslator)) &&
                                                        (instrumentFamily == InstrumentFamily.SigmaPAT))
                                                        {
                                                        // SigmaPAT appears only in this branch, so asking
                                                        // for any other interface with SigmaPAT returns
                                                        // null.
                                                        return new SigmaPatAndroidTanslatorRepository() as T;
                                                        }
                                                    else
                                                        if ((type == typeof(IInstrumentMeasurementAndroidTranslator)) &&
                                                            (instrumentFamily == InstrumentFamily.EurotestXe))
                                                            {
                                                            // This pair raises an exception, while other
                                                            // unsupported pairs return null, so callers have to
                                                            // handle both outcomes.
                                                            throw new Exception("type == typeof(IInstrumentMeasurementAndroidTranslator) && instrumentFamily == InstrumentFamilies.EurotestXe NOT SUPPORTED!");
                                                            }
                                                        else
                                                            if ((type == typeof(IObsoleteSoftwareProjectTranslator)) &&
                                                                (instrumentFamily == InstrumentFamily.ObsoleteEurotestAtXa))
                                                                {
                                                                // Obsolete software translators use their own
                                                                // interfaces; only ObsoleteEurotestAtXa is matched
                                                                // for IObsoleteSoftwareProjectTranslator, and any
                                                                // other family gets null.
                                                                return new Ion.Translator.TrEnNiPe.ObsoleteEurotestAtXaProjectCreatorRepository(GetObject<IObjectIdTranslatorRepository>()) as T;
                                                                }
                                                            else
                                                                if ((type == typeof(IObsoletePatLinkProProjectTranslator)) &&
                                                                    (instrumentFamily == InstrumentFamily.PatLinkPro))
                                                                    {
                                                                    // PatLinkPro is reached only through
                                                                    // IObsoletePatLinkProProjectTranslator; asking for
                                                                    // it with another interface returns null.
                                                                    return new PatLinkProTranslatorRepository(GetObject<IObjectIdTranslatorRepository>()) as T;
                                                                    }
            // Reached for every unmatched pair, for example IInstrumentSerial with SigmaPAT or
            // IInstrumentFamilyProjectTranslator with PatLinkPro.
            return null;
            }
        //  InstrumentDependendRepositories end

        public T GetObsoleteSoftwareObject<T>(ImportingFileTypeEnum importingFileType) where T : class
            {
            // The first two branches compare against closed generic types, so T must be the parser
            // interface with exactly that raw data type argument and the file type must also
            // agree.
            Type type = typeof(T);
            if ((type == typeof(IObsoleteSoftwareRawDataParser<IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData.EuroLinkRawData>)) &&
                    (importingFileType == ImportingFileTypeEnum.EuLiEul))
                {
                // The parser gets a new FileReaderRepository, because GetObject resolves
                // IInstrumentFile to that class.
                return new Ion.Translator.EuLiEul.EuroLinkRawDataParser(this.GetObject<IInstrumentFile>()) as T;
                }
            else
                if ((type == typeof(IObsoleteSoftwareRawDataParser<IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData.PatLinkData>)) &&
                    (importingFileType == ImportingFileTypeEnum.PtLiPro))
                    {
                    // Requesting the PatLinkData parser with the EuLiEul file type, or the
                    // EuroLink parser with PtLiPro, matches neither branch and returns null unless
                    // T is the aPat parser interface.
                    return new Ion.Translator.PtLiPro.PatLinkProDataParser(this.GetObject<IInstrumentFile>()) as T;
                    }
                else
                    if ((type == typeof(IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.ObsoleteSoftware.IAPatSoftwareParser)))
                        {
                        // This branch checks only the type, so every importingFileType value
                        // returns an APatProjectParser when T is IAPatSoftwareParser.
                        return new IxvoTro.StructureTranslator.Instruments.aPat.APatProjectParser() as T;
                        }
            // Any other requested type, or a mismatched parser and file type pair, returns null.
            return null;
            }


        }

    } 
