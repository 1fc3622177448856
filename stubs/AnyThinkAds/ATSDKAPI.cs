// Stand-in for AnyThinkAds.Api.ATSDKAPI (the AnyThink ads SDK is not available here).
namespace AnyThinkAds.Api
{
    public class ATSDKAPI
    {
        public static bool IsLogDebug { private set; get; }
        public static string AppId { private set; get; }

        public static void setLogDebug(bool isDebug)
        {
            IsLogDebug = isDebug;
        }

        public static void initSDK(string appId, string appKey)
        {
            AppId = appId;
        }
    }
}
