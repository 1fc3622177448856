/*
 * Saves player level and experience as two integers.
 */
namespace GameScripts.GameData
{
    public struct PlayerSaveData
    {
        public int Level;
        public int Exp;

        /// <summary>
        /// The defaults give level 1 and experience 0, but new PlayerSaveData() with no arguments
        /// runs the struct's implicit zeroing constructor and sets both to 0.
        /// </summary>
        public PlayerSaveData(int level = 1, int exp = 0)
        {
            Level = level;
            Exp = exp;
        }
    }

}
