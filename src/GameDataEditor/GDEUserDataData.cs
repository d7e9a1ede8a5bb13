/*
 * Holds one player record (money, oil, level, car, scene, stars, two rewards and a skip count) in
 * private fields and mirrors each one in GDEDataManager under the key _key + "_" + field name.
 * LoadFromDict sets _key, fills the fields from the dictionary, then calls LoadFromSavedData.
 * LoadFromSavedData reads each saved value and passes the current field as the default, so saved
 * progress wins over dictionary values. Each setter writes to GDEDataManager only when the new
 * value differs from the field. A load method must set _key before any setter runs, because every
 * storage key is built from it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    [Serializable]
    public class GDEUserDataData : IGDEData
    {
        /// <summary>
        /// Private fields are marked [SerializeField] so Unity still serializes them. Getters
        /// return these in-memory copies and never read from GDEDataManager.
        /// </summary>
        [SerializeField]
        private int _money;
        [SerializeField]
        private int _MaxOil;
        [SerializeField]
        private int _gameOil;
        [SerializeField]
        private int _nowlevel;
        [SerializeField]
        private string _nowcar;
        [SerializeField]
        private int _nowScene;
        [SerializeField]
        private int _nowStars;
        [SerializeField]
        private int _freeModeCheckPointReward;
        [SerializeField]
        private int _normalModeCheckPointReward;
        [SerializeField]
        private int _forbiddenSkipLevelCount;

        public GDEUserDataData()
        {
            // _key starts empty. LoadFromDict or LoadFromSavedData must assign the real record key
            // before a setter persists anything; until then, writes would not carry this record's
            // prefix.
            _key = string.Empty;
        }

        /// <summary>
        /// These suffixes are shared by the dictionary lookups, the saved-data reads and the
        /// setters. For the record keyed "UserData", money is stored as "UserData_money". Renaming
        /// one of these strings would leave values saved under the old name unread.
        /// </summary>
        static string moneyKey = "money";
        static string MaxOilKey = "MaxOil";
        static string gameOilKey = "gameOil";
        static string nowlevelKey = "nowlevel";
        static string nowcarKey = "nowcar";
        static string nowSceneKey = "nowScene";
        static string nowStarsKey = "nowStars";
        static string freeModeCheckPointRewardKey = "freeModeCheckPointReward";
        static string normalModeCheckPointRewardKey = "normalModeCheckPointReward";
        static string forbiddenSkipLevelCountKey = "forbiddenSkipLevelCount";

        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                // The inequality guard skips the storage call when nothing changed. For example,
                // assigning money = 100 twice in a row writes only once.
                if( _money != value )
                {
                    _money = value;
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }

        public int MaxOil
        {
            get
            {
                return _MaxOil;
            }
            set
            {
                if( _MaxOil != value )
                {
                    _MaxOil = value;
                    GDEDataManager.SetInt( _key + "_" + MaxOilKey, _MaxOil );
                }
            }
        }

        public int gameOil
        {
            get
            {
                return _gameOil;
            }
            set
            {
                if( _gameOil != value )
                {
                    _gameOil = value;
                    GDEDataManager.SetInt( _key + "_" + gameOilKey, _gameOil );
                }
            }
        }

        public int nowlevel
        {
            get
            {
                return _nowlevel;
            }
            set
            {
                if( _nowlevel != value )
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt( _key + "_" + nowlevelKey, _nowlevel );
                }
            }
        }

        public string nowcar
        {
            get
            {
                return _nowcar;
            }
            set
            {
                // For strings, != compares text, so assigning equal text (or null over null) does
                // not write.
                if( _nowcar != value )
                {
                    _nowcar = value;
                    GDEDataManager.SetString( _key + "_" + nowcarKey, _nowcar );
                }
            }
        }

        public int nowScene
        {
            get
            {
                return _nowScene;
            }
            set
            {
                if( _nowScene != value )
                {
                    _nowScene = value;
                    GDEDataManager.SetInt( _key + "_" + nowSceneKey, _nowScene );
                }
            }
        }

        public int nowStars
        {
            get
            {
                return _nowStars;
            }
            set
            {
                if( _nowStars != value )
                {
                    _nowStars = value;
                    GDEDataManager.SetInt( _key + "_" + nowStarsKey, _nowStars );
                }
            }
        }

        public int freeModeCheckPointReward
        {
            get
            {
                return _freeModeCheckPointReward;
            }
            set
            {
                if( _freeModeCheckPointReward != value )
                {
                    _freeModeCheckPointReward = value;
                    GDEDataManager.SetInt( _key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward );
                }
            }
        }

        public int normalModeCheckPointReward
        {
            get
            {
                return _normalModeCheckPointReward;
            }
            set
            {
                if( _normalModeCheckPointReward != value )
                {
                    _normalModeCheckPointReward = value;
                    GDEDataManager.SetInt( _key + "_" + normalModeCheckPointRewardKey, _normalModeCheckPointReward );
                }
            }
        }

        public int forbiddenSkipLevelCount
        {
            get
            {
                return _forbiddenSkipLevelCount;
            }
            set
            {
                if( _forbiddenSkipLevelCount != value )
                {
                    _forbiddenSkipLevelCount = value;
                    GDEDataManager.SetInt( _key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount );
                }
            }
        }

        //  Loads each variable from a Dictionary
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // The key is assigned before the null check so that the saved-data path below also
            // runs with this record's key.
            _key = dataKey;
            if( dict == null )
            {
                // With no dictionary, each field's current value becomes the fallback for its
                // saved-data read.
                LoadFromSavedData( dataKey );
                return;
            }

            // Values taken from the dictionary here become the defaults that LoadFromSavedData
            // falls back on when nothing is saved under a key.
            dict.TryGetInt( moneyKey, out _money );
            dict.TryGetInt( MaxOilKey, out _MaxOil );
            dict.TryGetInt( gameOilKey, out _gameOil );
            dict.TryGetInt( nowlevelKey, out _nowlevel );
            dict.TryGetString( nowcarKey, out _nowcar );
            dict.TryGetInt( nowSceneKey, out _nowScene );
            dict.TryGetInt( nowStarsKey, out _nowStars );
            dict.TryGetInt( freeModeCheckPointRewardKey, out _freeModeCheckPointReward );
            dict.TryGetInt( normalModeCheckPointRewardKey, out _normalModeCheckPointReward );
            dict.TryGetInt( forbiddenSkipLevelCountKey, out _forbiddenSkipLevelCount );
            // This call must come after the dictionary pass so saved values overwrite the
            // dictionary ones. Swapping the order would replace player progress with the
            // dictionary defaults.
            LoadFromSavedData( dataKey );
        }

        //  Load Each variable from GDEDataManager
        public override void LoadFromSavedData( string dataKey )
        {
            _key = dataKey;
            // Worked example: if the dictionary gave money = 50 and no value is saved, money stays
            // 50. If 300 was saved under "<key>_money", money becomes 300.
            _money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
            _MaxOil = GDEDataManager.GetInt( _key + "_" + MaxOilKey, _MaxOil );
            _gameOil = GDEDataManager.GetInt( _key + "_" + gameOilKey, _gameOil );
            _nowlevel = GDEDataManager.GetInt( _key + "_" + nowlevelKey, _nowlevel );
            _nowcar = GDEDataManager.GetString( _key + "_" + nowcarKey, _nowcar );
            _nowScene = GDEDataManager.GetInt( _key + "_" + nowSceneKey, _nowScene );
            _nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars );
            _freeModeCheckPointReward = GDEDataManager.GetInt( _key + "_" + freeModeCheckPointRewardKey, _freeModeCheckPointReward );
            _normalModeCheckPointReward = GDEDataManager.GetInt( _key + "_" + normalModeCheckPointRewardKey, _normalModeCheckPointReward );
            _forbiddenSkipLevelCount = GDEDataManager.GetInt( _key + "_" + forbiddenSkipLevelCountKey, _forbiddenSkipLevelCount );
        }
    }
}
