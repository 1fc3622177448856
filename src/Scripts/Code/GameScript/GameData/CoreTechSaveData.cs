/*
 * Pairs a core tech id with an integer state as a plain saved value.
 */
namespace GameScripts.GameData
{
    public struct CoreTechSaveData
    {
        public int TechId;
        public int State;

        public CoreTechSaveData(int techId,int state)
        {
            TechId = techId;
            State = state;            
        }
    }

}
