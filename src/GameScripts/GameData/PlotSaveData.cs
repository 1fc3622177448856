/*
 * Pairs a plot index with an integer state as a plain saved value.
 */
namespace GameScripts.GameData
{
    public struct PlotSaveData
    {
        public int Index;
        public int State;
        public PlotSaveData(int index,int state)
        {
            Index = index;
            State = state;
        }
    }

}
