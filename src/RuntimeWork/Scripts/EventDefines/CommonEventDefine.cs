using GameScripts.GameCore;
using UniFramework.Event;
using ExcelConfig;
using GameScripts.HotUpdate;
using GameScripts.HotUpdate.DataCenter;
using GameScripts.HotUpdate.Plot;

namespace GameScripts.EventDefines
{
    public class CommonEventDefine
    {
    }
}
