/*
 * Maps each entity kind onto the translation index family it belongs to, folding the collection,
 * single-item and values forms of one kind into one family; for example Parameters, Parameter and
 * ParameterValues all give StructureParameter.
 */
using System;

namespace InterLayer.BaseClasses
{
    public static class EntityTranslatorTypeOverloads
    {
        public static TrIndexFamilyType ToTrIndexType(this EntityType entity)
        {
            switch (entity)
            {
                case EntityType.StructureObjects:
                case EntityType.StructureObject:
                    return TrIndexFamilyType.StructureObject;

                case EntityType.Parameters:
                case EntityType.Parameter:
                case EntityType.ParameterValues:
                    return TrIndexFamilyType.StructureParameter;

                case EntityType.ProfileParameters:
                case EntityType.ProfileParameter:
                case EntityType.ProfileParameterValues:
                    return TrIndexFamilyType.ProfileParameter;

                // Measurement has a single form here; the plural and value forms belong to the
                // measurement parameter, result and limit families below.
                case EntityType.Measurement:
                    return TrIndexFamilyType.Measurement;

                case EntityType.MeasurementParameters:
                case EntityType.MeasurementParameter:
                case EntityType.MeasurementParameterValues:
                    return TrIndexFamilyType.MeasurementParameter;

                case EntityType.MeasurementResults:
                case EntityType.MeasurementResult:
                case EntityType.MeasurementResultValues:
                    return TrIndexFamilyType.MeasurementResult;

                case EntityType.MeasurementLimit:
                case EntityType.MeasurementLimits:
                case EntityType.MeasurementLimitValues:
                    return TrIndexFamilyType.MeasurementLimit;
            }

            // Any kind without a case falls through the switch and throws
            // ArgumentOutOfRangeException naming the entity parameter.
            throw new ArgumentOutOfRangeException(nameof(entity));
        }
    }
}
