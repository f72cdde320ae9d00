namespace Ion.Sdk.Idi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// A PV module as instruments keep it: the module object (BaseId) of a region with one
    /// parameter for each PV module parameter id.
    /// </summary>
    public class PvModule
    {
        private PvModule(int baseId, Region region)
        {
            BaseId = baseId;
            Region = region;
        }

        public int BaseId { get; }

        public Region Region { get; }

        public List<MeasurementParameter> ContainedParameters { get; } = new List<MeasurementParameter>();

        /// <summary>
        /// A module with every PV module parameter, all unset.
        /// </summary>
        public static Task<PvModule> CreateAsync(int baseId, Region region)
        {
            var module = new PvModule(baseId, region);
            module.ContainedParameters.AddRange(Enum.GetValues(typeof(HeightFieldParameterId)).Cast<int>()
                .Where(x => x != baseId)
                .Select(x => new MeasurementParameter(x)));
            return Task.FromResult(module);
        }

        /// <summary>
        /// The modules as the instruments' PV module file holds them: a JSON array of objects that
        /// map each set parameter's id to its text.
        /// </summary>
        public static string ToJson(IEnumerable<PvModule> modules)
        {
            var array = new JArray(modules.Select(m => new JObject(m.ContainedParameters
                .Where(p => p.Value != null)
                .Select(p => new JProperty(p.BaseId.ToString(), p.Value.GetText())))));
            return array.ToString();
        }

        public static async Task<List<PvModule>> FromJsonAsync(string json, Region region)
        {
            var modules = new List<PvModule>();
            foreach (var item in JArray.Parse(json).OfType<JObject>())
            {
                var module = await CreateAsync((int)HeightFieldParameterId.PvModuleName, region);
                foreach (var property in item.Properties())
                {
                    var parameter = module.ContainedParameters.FirstOrDefault(p => p.BaseId.ToString() == property.Name);
                    if (parameter != null)
                    {
                        parameter.Value = new CustomValue((string)property.Value);
                    }
                }

                modules.Add(module);
            }

            return modules;
        }
    }
}
