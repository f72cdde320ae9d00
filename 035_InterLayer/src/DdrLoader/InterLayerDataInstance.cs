/*
 * Maps SDK model types to repository classes and hands out service objects that wrap them, so data
 * requests can be served from the InterLayer object model. Four static tables, keyed by model
 * type, cover plain models, child models, translations looked up by language and id, and
 * translations looked up by language, base id and id. Each Get…ForModel method looks up its table,
 * creates a new repository through its parameterless constructor, checks that the repository
 * implements the interface for the requested generic type, and wraps it in the matching service. A
 * missing table entry or a failed interface check gives null, so callers must handle a null
 * service.
 */
using System;
using System.Collections.Generic;

using Ion.Sdk.Ddr;
using Ion.Sdk.Ddr.Models.Base;
using Ion.Sdk.Ddr.Models.CommonModels;
using Ion.Sdk.Ddr.Models.FuseModels;
using Ion.Sdk.Ddr.Models.InstrumentModels;
using Ion.Sdk.Ddr.Models.MeasurementModels;
using Ion.Sdk.Ddr.Models.OptionalParameterModels;
using Ion.Sdk.Ddr.Models.ProfileModels;
using Ion.Sdk.Ddr.Models.StructureObjectsModels;
using Serilog;

using InterLayer.DdrLoader.Service;

using InterLayer.DdrLoader.Interfaces;

namespace InterLayer.DdrLoader
{
    public class InterLayerDataInstance
    {
        /// <summary>
        /// Created lazily on the first read of Instance and then shared by all callers for the life
        /// of the process.
        /// </summary>
        private static InterLayerDataInstance _instance;
        public static InterLayerDataInstance Instance
        {
            get
            {
                // The first check skips the lock once the instance exists, so later reads cost
                // only a field read.
                if (_instance == null)
                {
                    lock (Locker)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the instance while this one waited, and a second instance would replace
                        // the first.
                        if (_instance == null)
                        {
                            _instance = new InterLayerDataInstance();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// The object that the lock in Instance locks on; it is used for nothing else.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// Used only by GetTranslatorBaseIdServiceForModel. The keys are value models whose
        /// translations need a base id (the owning parameter, limit or result) as well as the value
        /// id. The collection initializer calls Add, so a repeated key throws while the type
        /// initializes, and each key may appear only once in this table.
        /// </summary>
        protected static readonly Dictionary<Type, Type> TranslatorRepositoriesBaseIdByType = new Dictionary<Type, Type>
        {
            //Base id repository
            {typeof(StructureParameterValueInfo), typeof(Repositories.Translation.AttributeValueParametersInfo)},
            {typeof(ProfileParameterValueInfo), typeof(Repositories.Translation.AttributeValueProfileParametersInfo)},
            {typeof(OptionalParameterValueInfo), typeof(Repositories.Translation.AttributeValueOptionalParametersInfo)},
            {typeof(MeasurementResultValueInfo), typeof(Repositories.Translation.AttributeValueMeasurementResultInfo)},
            {typeof(MeasurementResultLimitValueInfo), typeof(Repositories.Translation.AttributeValueMeasurementLimitInfo)},
            {typeof(MeasurementParameterValueInfo), typeof(Repositories.Translation.AttributeValueMeasurementParameterInfo)},
            {typeof(RegionInfo), typeof(Repositories.Translation.DataBaseRegionsInfo)},
        };

        /// <summary>
        /// Used only by GetTranslatorServiceForModel, for translations found by language and id
        /// alone. A type such as LanguageInfo or MeasurementInfo can also appear in another table,
        /// and the method the caller uses decides which repository it gets.
        /// </summary>
        protected static readonly Dictionary<Type, Type> TranslatorRepositoriesByType = new Dictionary<Type, Type>
        {
            {typeof(MeasurementInfo), typeof(Repositories.Translation.BaseObjectMeasurementsInfo)},
            {typeof(MeasurementResultLimitInfo), typeof(Repositories.Translation.ParameterMeasurementLimitInfo)},
            {typeof(StructureParameterInfo), typeof(Repositories.Translation.ParameterParametersInfo)},
            {typeof(MeasurementParameterInfo), typeof(Repositories.Translation.ParameterMeasurementParameterInfo)},
            {typeof(ProfileParameterInfo), typeof(Repositories.Translation.ParameterProfileParametersInfo)},
            {typeof(OptionalParameterInfo), typeof(Repositories.Translation.ParameterOptionalParametersInfo)},
            {typeof(LanguageInfo), typeof(Repositories.Translation.LanguageInfo)},
            {typeof(StructureObjectInfo), typeof(Repositories.Translation.BaseObjectStructureObjectsInfo)},
            {typeof(MeasurementResultInfo), typeof(Repositories.Translation.BaseObjectMeasurementResultInfo)},
            {typeof(MeasurementInspectionInfo), typeof(Repositories.Translation.InspectionsInfo)},
        };

        /// <summary>
        /// Used only by GetServiceForModel for models read by id or as a full list. The "Common"
        /// heading appears twice, but every key still has to be unique, because a repeated key
        /// throws when the type initializes.
        /// </summary>
        protected static readonly Dictionary<Type, Type> RepositoriesByType = new Dictionary<Type, Type>
        {
            //Common
            {typeof(UnitInfo), typeof(Repositories.Common.UnitInfo)},
            {typeof(UnitPrefixInfo), typeof(Repositories.Common.UnitPrefixInfo)},
            {typeof(ParameterValueTypeInfo), typeof(Repositories.Common.ParameterValueTypeInfo)},
            {typeof(GraphValueTypeInfo), typeof(Repositories.Common.GraphValueTypeInfo)},
            {typeof(GeneralStatusInfo), typeof(Repositories.Common.GeneralStatusInfo)},
            {typeof(FormulaInfo), typeof(Repositories.Common.FormulaInfo)},
            {typeof(AxesValueTypeInfo), typeof(Repositories.Common.AxesValueTypeInfo)},
            {typeof(AreaGroupInfo), typeof(Repositories.Common.AreaGroupInfo)},
            {typeof(LanguageInfo), typeof(Repositories.Common.LanguageInfo)},
            {typeof(RegionInfo), typeof(Repositories.Common.RegionInfo)},

            //Measurement
            {typeof(MeasurementResultLimitInfo), typeof(Repositories.Measurement.MeasurementResultLimitInfo)},
            {typeof(MeasurementResultInfo), typeof(Repositories.Measurement.MeasurementResultInfo)},
            {typeof(MeasurementParameterInfo), typeof(Repositories.Measurement.MeasurementParameterInfo)},
            {typeof(MeasurementInspectionInfo), typeof(Repositories.Measurement.MeasurementInspectionInfo)},
            {typeof(MeasurementInspectionDataTypePredefinedValueInfo), typeof(Repositories.Measurement.MeasurementInspectionDataTypePredefinedValueInfo)},
            {typeof(MeasurementInspectionDataTypeInfo), typeof(Repositories.Measurement.MeasurementInspectionDataTypeInfo)},
            {typeof(MeasurementGraphStreamInfo), typeof(Repositories.Measurement.MeasurementGraphStreamInfo)},
            {typeof(MeasurementGraphInfo), typeof(Repositories.Measurement.MeasurementGraphInfo)},
            {typeof(MeasurementInfo), typeof(Repositories.Measurement.MeasurementInfo)},

            //Fuse
            {typeof(FuseInfo), typeof(Repositories.Fuse.FuseInfo)},
            {typeof(FuseTypeInfo), typeof(Repositories.Fuse.FuseTypeInfo)},

            //StructureObjects
            {typeof(StructureParameterInfo), typeof(Repositories.StructureObjects.StructureParameterInfo)},
            {typeof(StructureObjectInfo), typeof(Repositories.StructureObjects.StructureObjectInfo)},

            //Profile
            {typeof(ProfileParameterInfo), typeof(Repositories.Profile.ProfileParameterInfo)},

            //OptionalParameter
            {typeof(OptionalParameterInfo), typeof(Repositories.OptionalParameter.OptionalParameterInfo)},

            //Instrument
            {typeof(InstrumentInfo), typeof(Repositories.Instrument.InstrumentInfo)},
            {typeof(InstrumentVariantInfo), typeof(Repositories.Instrument.InstrumentVariantInfo)},

            //Common
            {typeof(SoGenericGroupInfo), typeof(Repositories.Common.SoGenericGroups)},
            {typeof(SoGenericGroupParametersPosIdx), typeof(Repositories.Common.SoParameterGroupIxInfo)}
        };

        /// <summary>
        /// Used only by GetChildServiceForModel for value and axis models. InterLayerDataProvider
        /// sends a type here when the type implements IChildObject or when a list is filtered by
        /// parent id.
        /// </summary>
        protected static readonly Dictionary<Type, Type> ChildRepositoriesByType = new Dictionary<Type, Type>
        {
            //Measurement
            {typeof(MeasurementParameterValueInfo), typeof(Repositories.Measurement.MeasurementParameterValueInfo)},
            {typeof(MeasurementResultValueInfo), typeof(Repositories.Measurement.MeasurementResultValueInfo)},
            {typeof(MeasurementResultLimitValueInfo), typeof(Repositories.Measurement.MeasurementResultLimitValueInfo)},
            {typeof(MeasurementGraphStreamAxisInfo), typeof(Repositories.Measurement.MeasurementGraphStreamAxisInfo)},
            {typeof(StructureParameterValueInfo), typeof(Repositories.StructureObjects.StructureParameterValueInfo)},

            {typeof(ProfileParameterValueInfo), typeof(Repositories.Profile.ProfileParameterValueInfo)},
            {typeof(OptionalParameterValueInfo), typeof(Repositories.OptionalParameter.OptionalParameterValueInfo)},
        };

        /// <summary>
        /// Each call builds a new repository and a new service, so a list cached inside a returned
        /// service is kept only as long as the caller keeps that service. For example,
        /// GetServiceForModel&lt;UnitInfo&gt;() creates Repositories.Common.UnitInfo and returns it
        /// wrapped in an InterLayerLogicService&lt;UnitInfo&gt;.
        /// </summary>
        public IInterLayerLogicService<TModel> GetServiceForModel<TModel>() where TModel : BaseModel
        {
            Type currentType = typeof(TModel);
            if (RepositoriesByType.ContainsKey(currentType))
            {
                // Activator.CreateInstance needs a public parameterless constructor on the mapped
                // class. The "is" pattern gives false, and so a null result, when the class does
                // not implement the repository interface for TModel.
                if (Activator.CreateInstance(RepositoriesByType[currentType]) is IBaseInterLaylerRepository<TModel> val)
                {
                    return new InterLayerLogicService<TModel>(val);
                }
            }

            return null;
        }

        /// <summary>
        /// Works like GetServiceForModel, but uses the child table and the child repository
        /// interface, whose list can also be filtered by parent id.
        /// </summary>
        public IInterLayerChildLogicService<TModel> GetChildServiceForModel<TModel>() where TModel : BaseModel
        {
            Type currentType = typeof(TModel);
            if (ChildRepositoriesByType.ContainsKey(currentType))
            {
                if (Activator.CreateInstance(ChildRepositoriesByType[currentType]) is IBaseInterLaylerChildRepository<TModel> val)
                {
                    return new InterLayerChildLogicService<TModel>(val);
                }
            }

            return null;
        }

        /// <summary>
        /// The table is searched by T, while the interface check uses TTRan. Both type arguments
        /// must therefore fit the same registered pair, or the method returns null.
        /// </summary>
        public IInterLayerTranslatorBaseIdService<TTRan> GetTranslatorBaseIdServiceForModel<T, TTRan>() where T : IModel where TTRan : TranslationModel
        {
            Type currentType = typeof(T);
            if (TranslatorRepositoriesBaseIdByType.ContainsKey(currentType))
            {
                if (Activator.CreateInstance(TranslatorRepositoriesBaseIdByType[currentType]) is IBaseInterLayerTranslatorBaseIdRepository<TTRan> val)
                {
                    return new InterLayerTranslatorBaseIdService<TTRan>(val);
                }
            }

            return null;
        }

        /// <summary>
        /// Works like the base-id variant, but uses the table of translations that are looked up by
        /// language and id only.
        /// </summary>
        public IInterLayerTranslatorService<TTRan> GetTranslatorServiceForModel<T, TTRan>() where T : IModel where TTRan : TranslationModel
        {
            Type currentType = typeof(T);
            if (TranslatorRepositoriesByType.ContainsKey(currentType))
            {
                if (Activator.CreateInstance(TranslatorRepositoriesByType[currentType]) is IBaseInterLayerTranslatorRepository<TTRan> val)
                {
                    return new InterLayerTranslatorService<TTRan>(val);
                }
            }

            return null;
        }
    }
}
