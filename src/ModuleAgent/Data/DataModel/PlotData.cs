/*
 * Holds one plot's index, coordinates, state and the guid of the tower placed on it.
 */
using System;
using GameScripts.Enum;

namespace GameScripts.DataModel
{
   
    public class PlotData
    {
        private int _index;
        private int _x;
        private int _y;
        private PLOT_STATE _state;
        /// <summary>
        /// Stays null until assigned, since the constructor does not set it. Only State and
        /// TowerGuid change after construction.
        /// </summary>
        private String _towerGuid;

        public PlotData(int index, int x, int y,PLOT_STATE state)
        {
            this._index = index;
            this._x = x;
            this._y = y;
            this._state = state;
        }

        public PLOT_STATE State
        {
            get => _state;
            set => _state = value;
        }

        public string TowerGuid
        {
            get => _towerGuid;
            set => _towerGuid = value;
        }

        public int Index => _index;
    }
}
