/*
 * Three tech panel tabs numbered 1 to 3, leaving 0 unused.
 */
using cfg;

namespace GameScripts.UI.UITech
{
    enum PanelTab
    {
        Core = 1,
        Tower = 2,
        TowerTech = 3,
    }
}
