/*
 * Loads an import schema from a JSON file into a SchemaEntity with Json.NET, returning Ion Result
 * values instead of throwing. Each failure is logged through the injected logger and returned with
 * code -1.
 */
using System;
using System.IO;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Newtonsoft.Json;
using IxvoTro.Modules.Import.Models.Schema;
using IxvoTro.Modules.Import.Models.Schema.Interfaces;

namespace IxvoTro.Modules.Import.Factories
{
    public class ImportSchemaFactory : IImportSchemaFactory
    {
        private readonly IIonLogger ionLogger;

        public ImportSchemaFactory(IIonLogger ionLogger)
        {
            this.ionLogger = ionLogger;
        }

        public Result<SchemaEntity> CreateSchemaFromJson(FileInfo jsonFileIn)
        {
            // A missing file is caught up front, so it gets its own message instead of an IO
            // exception.
            if (!jsonFileIn.Exists)
            {
                var message = $"Filed does not exists in CreateSchemaFromJson";
                ionLogger.Error(message);
                return Result.Fail(message, -1);
            }

            // Read or JSON errors are returned as a failed result.
            try
            {
                var readFileResult = File.ReadAllText(jsonFileIn.FullName);

                // The whole file is read into memory and then deserialized in one step.
                return Result.Ok(
                    JsonConvert.DeserializeObject<SchemaEntity>(readFileResult));
            }
            catch (Exception ex)
            {
                var message = $"Could not read schema in CreateSchemaFromJson: {ex.Message}";
                ionLogger.Error(message);
                return Result.Fail(message, -1);
            }
        }
    }
}
