using cfg;
using GameScripts.EventDefines.UITechEvent;

namespace GameScripts.UI.UITech
{
    enum PanelTab
    {
        Core = 1,
        Tower = 2,
        TowerTech = 3,
    }
}
