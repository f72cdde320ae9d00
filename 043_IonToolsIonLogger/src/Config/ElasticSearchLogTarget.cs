/*
 * Holds the settings for sending log events to an Elasticsearch server: endpoint, index name,
 * index suffix pattern, stack version, one of two credential kinds and TLS certificate options. An
 * instance is built either from an IConfiguration section or from explicit constructor arguments,
 * and afterwards the public setters and helper methods adjust it. Credentials live in
 * ElasticSearchApiAuth or ElasticSearchSimpleAuth, and the configuration path turns an EventLevel
 * string into an enum through Helpers.ParseEventLevelFromString.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Extensions.Configuration;

namespace Ion.Tools.IonLogger.Config
{
    /// <summary>
    /// loggin target for the ELasticSearch - uses the settings in the ElasticSearch sink of Serilog
    /// </summary>
    public class ElasticSearchLogTarget : LogTarget
    {
        public enum IndexnNameExtending
        {
            None,           // Uses the exact same name of indexName 
            Year,           // Name will be indexName + the current year
            YearAndMonth,   // Name will be indexName + the current year and month
            YearAndMonthAndDay, // Name will be indexName + the current year and month and day 

        }

        public enum Version
        {
            ESv6, // Version 6
            ESv7, // Version 7
            ESv8, // Version 8
        }

        public string? Url { get; set; }

        public ElasticSearchApiAuth? ApiAuth { get; set; }

        public ElasticSearchSimpleAuth? SimpleAuth { get; set; }

        public string? IndexName { get; set; }

        /// <summary>
        /// Chooses how the index name is suffixed with date parts; defaults to None, the first enum
        /// member.
        /// </summary>
        public IndexnNameExtending PatternNaming { get; set; }
        /// <summary>
        /// Specifies if logs should be emitted to another source AND to itself, too - use with caution as on error this could cause a loop
        /// </summary>
        public bool EnableSelfEventFailureLogs { get; set; }


        public bool SkipCaValidation { get; set; } = false;

        public Version ElasticStackVersion { get; set; } = Version.ESv8;

        /// <summary>
        /// Get-only list filled through AddSslAcceptedHash and AddSslAcceptedHashes; duplicates are
        /// kept.
        /// </summary>
        public List<string> SslCertThumbprintAccept { get; } = new List<string>();

        public ElasticSearchLogTarget(IConfiguration iConfig) : base(LogTargets.ElasticSearch)
        {           
            
            // Keys are matched case-insensitively by upper-casing both sides, and FirstOrDefault
            // takes the first match. Without an ElasticLog section the constructor returns,
            // leaving every property at its default.
            var loggerBlock = iConfig.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("ElasticLog").ToUpper());

            if (loggerBlock == null)
                return;

            var urlVal = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("Url").ToUpper());

            if (urlVal != null)
                this.Url = urlVal.Value;

            
            var indexname = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("IndexName").ToUpper());

            if (indexname != null)
                this.IndexName = indexname.Value;

            var levelVal = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("EventLevel").ToUpper());

            // An unrecognised level string makes the helper throw NotSupportedException, so the
            // whole construction fails.
            if (levelVal != null)
                Level = Helpers.ParseEventLevelFromString(levelVal.Value);

            var apiid = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("ApiId").ToUpper());
            var apiKey = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("ApiKey").ToUpper());

            // The API key pair wins: UserName and Password are looked up only when ApiId or ApiKey
            // is absent, so at most one of ApiAuth and SimpleAuth is set here.
            if (apiid != null && apiKey != null)
            {
                ApiAuth = new ElasticSearchApiAuth(apiid.Value, apiKey.Value);
            }
            else
            {
                var userNameVal = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("UserName").ToUpper());
                var passwordVal = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("Password").ToUpper());

                if (userNameVal != null && passwordVal!=null)
                {
                    SimpleAuth = new ElasticSearchSimpleAuth(userNameVal.Value, passwordVal.Value);
                }
            }

            var skipCert = loggerBlock.GetChildren().FirstOrDefault(a => a.Key.ToUpper() == ("SkipCaValidation").ToUpper());
            if (skipCert != null)
            {
                // bool.Parse accepts only true or false, in any letter case; other text throws
                // FormatException.
                SkipCaValidation = bool.Parse(skipCert.Value);
                
            }

            
        }

        public ElasticSearchLogTarget(string httpUrl, EventLevel level, string indexName) : base(LogTargets.ElasticSearch, level)
        {
            // A null or empty indexName keeps IndexName null rather than storing an empty string;
            // the same rule holds in the two constructors below.
            if (!string.IsNullOrEmpty(indexName))
                IndexName = indexName;

            Url = httpUrl;
        }


        /// <summary>
        /// Api key based auth
        /// </summary>
        public ElasticSearchLogTarget(string httpUrl, ElasticSearchApiAuth apiAuth, EventLevel level, string indexName) : base(LogTargets.ElasticSearch, level)
        {
            if (!string.IsNullOrEmpty(indexName))
                this.IndexName = indexName;

            Url = httpUrl;
            ApiAuth = apiAuth;
        }


        /// <summary>
        /// basic authentication
        /// </summary>
        public ElasticSearchLogTarget(string httpUrl, ElasticSearchSimpleAuth simpleAuth, EventLevel level, string indexName) : base(LogTargets.ElasticSearch, level)
        {
            if (!string.IsNullOrEmpty(indexName))
                this.IndexName = indexName;

            Url = httpUrl;
            SimpleAuth =  simpleAuth;
        }

        /// <summary>
        /// Leaves every property at its default; only code in this assembly can use it.
        /// </summary>
        internal ElasticSearchLogTarget() { }

        public void DisableServerCertificateValidation()
        {
            this.SkipCaValidation = true;
        }

        public void EnableServerCertificateValidation()
        {
            this.SkipCaValidation = false;
        }

        /// <summary>
        /// Appends as given, with no check for empty text or an existing entry.
        /// </summary>
        public void AddSslAcceptedHash(string thumbnail)
        {
            SslCertThumbprintAccept.Add(thumbnail);
        }

        public void AddSslAcceptedHashes(IEnumerable<string> thumbnails)
        {
            SslCertThumbprintAccept.AddRange(thumbnails);
        }
    }

    
}
