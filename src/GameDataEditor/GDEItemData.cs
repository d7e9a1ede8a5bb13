using System;
using System.Collections.Generic;

namespace GameDataEditor
{
    [Serializable]
    public class GDEItemData : IGDEData
    {
        public GDEItemData()
        {
            _key = string.Empty;
        }

        //  Loads each variable from a Dictionary
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            _key = dataKey;
            LoadFromSavedData( dataKey );
        }

        //  Load Each variable from GDEDataManager
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
        }

        //  Resets all the values to match whats in GDE
        public void ResetAll()
        {
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            LoadFromDict( _key , _dict );
        }
    }
}
