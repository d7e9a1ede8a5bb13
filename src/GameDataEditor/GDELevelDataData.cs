/*
 * Holds one level's twelve saved values and mirrors each to GDEDataManager under "<key>_<field>";
 * for example, key Level1 stores stars as Level1_nowStars. LoadFromDict fills the fields from a
 * dictionary and then calls LoadFromSavedData. That method passes each field's present value as
 * the second argument of the matching GDEDataManager read and stores the result. Setters write
 * through only on change and build keys from _key, so a load must set _key before any property is
 * set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// [Serializable] plus [SerializeField] on the private backing fields lets Unity serialize
    /// them, while the properties give the public access.
    /// </summary>
    [Serializable]
    public class GDELevelDataData : IGDEData
    {
        [SerializeField]
        private bool _isunlcok;
        [SerializeField]
        private bool _mission1Completed;
        [SerializeField]
        private bool _mission2Completed;
        [SerializeField]
        private bool _mission3Completed;
        [SerializeField]
        private int _nowStars;
        [SerializeField]
        private int _money;
        [SerializeField]
        private int _exmoney;
        [SerializeField]
        private int _belongscene;
        [SerializeField]
        private float _Time;
        [SerializeField]
        private float _g1st;
        [SerializeField]
        private float _g2st;
        [SerializeField]
        private float _g3st;

        /// <summary>
        /// The constructor only sets _key; a level's values arrive through LoadFromDict or
        /// LoadFromSavedData.
        /// </summary>
        public GDELevelDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// These names serve both as dictionary keys in LoadFromDict and as suffixes after "_" in
        /// the saved keys, so renaming one changes where its value is read and written.
        /// </summary>
        static string isunlcokKey = "isunlcok";
        static string mission1CompletedKey = "mission1Completed";
        static string mission2CompletedKey = "mission2Completed";
        static string mission3CompletedKey = "mission3Completed";
        static string nowStarsKey = "nowStars";
        static string moneyKey = "money";
        static string exmoneyKey = "exmoney";
        static string belongsceneKey = "belongscene";
        static string TimeKey = "Time";
        static string g1stKey = "g1st";
        static string g2stKey = "g2st";
        static string g3stKey = "g3st";

        /// <summary>
        /// Each setter compares first, so assigning the same value writes nothing; a change is
        /// stored at once under _key + "_" + the field name, and every property below follows this
        /// pattern.
        /// </summary>
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                if( _isunlcok != value )
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }

        public bool mission1Completed
        {
            get
            {
                return _mission1Completed;
            }
            set
            {
                if( _mission1Completed != value )
                {
                    _mission1Completed = value;
                    GDEDataManager.SetBool( _key + "_" + mission1CompletedKey, _mission1Completed );
                }
            }
        }

        public bool mission2Completed
        {
            get
            {
                return _mission2Completed;
            }
            set
            {
                if( _mission2Completed != value )
                {
                    _mission2Completed = value;
                    GDEDataManager.SetBool( _key + "_" + mission2CompletedKey, _mission2Completed );
                }
            }
        }

        public bool mission3Completed
        {
            get
            {
                return _mission3Completed;
            }
            set
            {
                if( _mission3Completed != value )
                {
                    _mission3Completed = value;
                    GDEDataManager.SetBool( _key + "_" + mission3CompletedKey, _mission3Completed );
                }
            }
        }

        /// <summary>
        /// Int fields go through SetInt and GetInt, just as the bools above go through SetBool and
        /// GetBool.
        /// </summary>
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

        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if( _money != value )
                {
                    _money = value;
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }

        public int exmoney
        {
            get
            {
                return _exmoney;
            }
            set
            {
                if( _exmoney != value )
                {
                    _exmoney = value;
                    GDEDataManager.SetInt( _key + "_" + exmoneyKey, _exmoney );
                }
            }
        }

        public int belongscene
        {
            get
            {
                return _belongscene;
            }
            set
            {
                if( _belongscene != value )
                {
                    _belongscene = value;
                    GDEDataManager.SetInt( _key + "_" + belongsceneKey, _belongscene );
                }
            }
        }

        /// <summary>
        /// Time and the g1st to g3st floats are compared exactly, so a value that differs only in
        /// its last bit still triggers a write.
        /// </summary>
        public float Time
        {
            get
            {
                return _Time;
            }
            set
            {
                if( _Time != value )
                {
                    _Time = value;
                    GDEDataManager.SetFloat( _key + "_" + TimeKey, _Time );
                }
            }
        }

        public float g1st
        {
            get
            {
                return _g1st;
            }
            set
            {
                if( _g1st != value )
                {
                    _g1st = value;
                    GDEDataManager.SetFloat( _key + "_" + g1stKey, _g1st );
                }
            }
        }

        public float g2st
        {
            get
            {
                return _g2st;
            }
            set
            {
                if( _g2st != value )
                {
                    _g2st = value;
                    GDEDataManager.SetFloat( _key + "_" + g2stKey, _g2st );
                }
            }
        }

        /// <summary>
        /// g3st is the last of the twelve; a new field needs a backing field, a key name, a
        /// property and a line in both load methods.
        /// </summary>
        public float g3st
        {
            get
            {
                return _g3st;
            }
            set
            {
                if( _g3st != value )
                {
                    _g3st = value;
                    GDEDataManager.SetFloat( _key + "_" + g3stKey, _g3st );
                }
            }
        }

        //  Loads each variable from a Dictionary
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // _key is stored before anything else so that later setters build their keys from this
            // level's key.
            _key = dataKey;
            // With no dictionary, only the saved values are read, each read receiving the fields'
            // current values.
            if( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }

            // Each TryGet writes straight into a backing field through out, bypassing the setters,
            // so these assignments cause no Set calls on GDEDataManager.
            dict.TryGetBool( isunlcokKey, out _isunlcok );
            dict.TryGetBool( mission1CompletedKey, out _mission1Completed );
            dict.TryGetBool( mission2CompletedKey, out _mission2Completed );
            dict.TryGetBool( mission3CompletedKey, out _mission3Completed );
            dict.TryGetInt( nowStarsKey, out _nowStars );
            dict.TryGetInt( moneyKey, out _money );
            dict.TryGetInt( exmoneyKey, out _exmoney );
            dict.TryGetInt( belongsceneKey, out _belongscene );
            dict.TryGetFloat( TimeKey, out _Time );
            dict.TryGetFloat( g1stKey, out _g1st );
            dict.TryGetFloat( g2stKey, out _g2st );
            dict.TryGetFloat( g3stKey, out _g3st );
            // Called last, so the saved reads receive the dictionary values as their second
            // argument.
            LoadFromSavedData( dataKey );
        }

        //  Load Each variable from GDEDataManager
        public override void LoadFromSavedData( string dataKey )
        {
            // Setting _key here lets this method work when it is called on its own.
            _key = dataKey;
            // The backing fields are assigned directly, so loading never triggers the setters'
            // writes.
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
            _mission1Completed = GDEDataManager.GetBool( _key + "_" + mission1CompletedKey, _mission1Completed );
            _mission2Completed = GDEDataManager.GetBool( _key + "_" + mission2CompletedKey, _mission2Completed );
            _mission3Completed = GDEDataManager.GetBool( _key + "_" + mission3CompletedKey, _mission3Completed );
            _nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars );
            _money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
            _exmoney = GDEDataManager.GetInt( _key + "_" + exmoneyKey, _exmoney );
            _belongscene = GDEDataManager.GetInt( _key + "_" + belongsceneKey, _belongscene );
            _Time = GDEDataManager.GetFloat( _key + "_" + TimeKey, _Time );
            _g1st = GDEDataManager.GetFloat( _key + "_" + g1stKey, _g1st );
            _g2st = GDEDataManager.GetFloat( _key + "_" + g2stKey, _g2st );
            _g3st = GDEDataManager.GetFloat( _key + "_" + g3stKey, _g3st );
        }
    }
}
