// Stand-in for AnyThinkAds.Api.ATSDKAPI (the AnyThink ads SDK is not available here).
namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        public static void setLogDebug(bool isDebug)
        {
        }

        public static void initSDK(string appId, string appKey)
        {
        }
    }
}
