/*
 * Newtonsoft.Json converters that store enums by member name. The three empty subclasses bind the
 * generic base to concrete enums, so a converter type can be named directly.
 */
using System;
using Newtonsoft.Json;

namespace Ion.Tools.SeriLogger.Config
{
    /// <summary>
    /// Writes an enum by member name and reads it back by name, like
    /// ElasticSearchLogTargetIndexPatternNamingJsonConverter.
    /// </summary>
    public abstract class EnumNameJsonConverter<TEnum> : JsonConverter<TEnum> where TEnum : struct
    {
        public override void WriteJson(JsonWriter writer, TEnum value, JsonSerializer serializer)
        {
            writer.WriteValue(value.ToString());
        }

        public override TEnum ReadJson(JsonReader reader, Type objectType, TEnum existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var resValue = (string)reader.Value;

            // Enum.TryParse is case-sensitive here and also accepts numeric text. A null or
            // unknown name reaches the exception below.
            if (Enum.TryParse(resValue, out TEnum res))
            {
                return res;
            }

            throw new Exception($"{typeof(TEnum).Name} not recognized: " + resValue);
        }
    }

    public class EventLevelJsonConverter : EnumNameJsonConverter<EventLevel>
    {
    }

    public class LogTargetsJsonConverter : EnumNameJsonConverter<LogTargets>
    {
    }

    public class AppLoggingStageJsonConverter : EnumNameJsonConverter<AppLoggingStage>
    {
    }
}
