// Stand-in for AnyThinkAds.Api.ATSDKAPI (the AnyThink ads SDK is not available here).
namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        private static bool _isLogDebug;
        private static string _appId;

        public static void setLogDebug(bool isDebug)
        {
            _isLogDebug = isDebug;
        }

        public static void initSDK(string appId, string appKey)
        {
            _appId = appId;
        }
    }
}
