/*
 * Two credential holders for Elasticsearch: ElasticSearchSimpleAuth carries a user name and
 * password, ElasticSearchApiAuth an API id and key. Parameterless constructors leave both strings
 * null so values can be set through properties.
 */
namespace Ion.Tools.IonLogger.Config
{
    public class ElasticSearchSimpleAuth
    {
        public string? UserName { get; set; }
        
        public string? Password { get; set; }

        public ElasticSearchSimpleAuth() { }

        public ElasticSearchSimpleAuth(string user, string pass)
        {
            UserName = user;
            Password = pass;
            
        }
    }

    public class ElasticSearchApiAuth
    {
        public string? Id { get; set; }
        public string? ApiKey { get; set; }

        public ElasticSearchApiAuth() { }

        public ElasticSearchApiAuth(string id, string apiKey)
        {
            Id = id;
            ApiKey = apiKey;
        }

    }
}
