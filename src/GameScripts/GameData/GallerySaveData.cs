/*
 * Holds gallery progress as a count per collect type and a state per gallery id. The constructor
 * tests each argument, keeps a non-null map as given and puts an empty map in place of null.
 */
using System.Collections.Generic;

namespace GameScripts.GameData
{
    public struct GallerySaveData
    {
        /// <summary>
        /// key:GalleryCollectType value:count
        /// </summary>
        public Dictionary<int, int> Dic;

        /// <summary>
        /// key:gallery.id  value:state
        /// </summary>
        public Dictionary<int, int> StateDic;

        public GallerySaveData(Dictionary<int, int> dic, Dictionary<int, int> stateDic)
        {
            Dic = dic;
            StateDic = stateDic;
            if (dic == null)
            {
                Dic = new Dictionary<int, int>();
            }

            if (stateDic == null)
            {
                StateDic = new Dictionary<int, int>();
            }
        }
    }
}
