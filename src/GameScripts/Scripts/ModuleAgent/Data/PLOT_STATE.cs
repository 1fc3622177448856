/*
 * Three plot states, with EMPTY at zero, the default for an unset field.
 */
using System;
namespace GameScripts.Enum
{
   
    public enum PLOT_STATE
    {
        EMPTY = 0,
        FOUNDATION = 1,
        TOWER = 2
    }

}
