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
            var hash = AuthContext.GetHashString("user>>" + expiresIn);
            LocalFileCache.Instance.PutTokenByUsername(hash, token);

            Assert.Equal(kept, LocalFileCache.Instance.GetTokenByHash(hash)?.AccessToken == "tk");
        }
    }
}
