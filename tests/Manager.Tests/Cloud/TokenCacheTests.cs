using Ion.Cloud.AzureAdB2C;
using Newtonsoft.Json;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class TokenCacheTests
    {
        [Theory]
        [InlineData(3600, true)]
        [InlineData(4, false)]
        public void CacheGivesBackOnlyATokenThatIsNotAboutToExpire(int expiresIn, bool kept)
        {
            var token = JsonConvert.DeserializeObject<MsTokenHolder>("{\"access_token\":\"tk\",\"token_type\":\"Bearer\",\"expires_in\":" + expiresIn + "}");
            // The hash differs for each case, so the two runs never share an entry.
            var hash = AuthContext.GetHashString("user>>" + expiresIn);
            LocalFileCache.Instance.PutTokenByUsername(hash, token);

            Assert.Equal(kept, LocalFileCache.Instance.GetTokenByHash(hash)?.AccessToken == "tk");
        }

        [Fact]
        public void UnreadableCacheFileGivesAnEmptyCache()
        {
            var name = "TknCache-" + System.Guid.NewGuid().ToString("N") + ".dat";
            var file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), name);
            System.IO.File.WriteAllText(file, "not a token cache");
            try
            {
                // Built through its non-public constructor with the name of the unreadable file,
                // instead of using the shared Instance.
                var cache = (LocalFileCache)System.Activator.CreateInstance(typeof(LocalFileCache),
                    System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { name }, null);

                // The unreadable contents give an empty cache, so the lookup finds nothing and
                // nothing is thrown.
                Assert.Null(cache.GetTokenByHash(AuthContext.GetHashString("user>>password")));
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
