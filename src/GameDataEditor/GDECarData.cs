/*
 * Holds one car record's flags, numbers, speeds, strings, nested GDEItemData items and item lists,
 * and copies each property change into GDEDataManager under a key made of the record key, an
 * underscore and the field name. Data comes in through LoadFromDict, which reads the record's
 * dictionary and then hands each value to LoadFromSavedData, whose GDEDataManager reads decide the
 * final value. When no dictionary is given, LoadFromSavedData runs alone. Scalar and item
 * properties write as soon as their value changes, but the three public lists are written only
 * when their Set_ method is called. The Reset_ methods call ResetToDefault for one field and
 * re-read it from the record dictionary that GDEDataManager.Get returns; the item and list resets
 * also run ResetAll on the nested GDEItemData objects, and ResetAll does this for every field and
 * then reloads the whole record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// [Serializable] lets Unity serialize this class, and [SerializeField] makes it include each
    /// private backing field below, along with the public lists. The getters return these fields
    /// directly and never query GDEDataManager, so a field only changes through a setter, a Load
    /// method or a Reset method.
    /// </summary>
    [Serializable]
    public class GDECarData : IGDEData
    {
        [SerializeField]
        private bool _showNewCarFlag;
        [SerializeField]
        private bool _isSchoolBus;
        [SerializeField]
        private bool _isAvailableNow;
        [SerializeField]
        private bool _isunlcok;
        [SerializeField]
        private int _number;
        [SerializeField]
        private int _money;
        [SerializeField]
        private int _nowLanLevel;
        [SerializeField]
        private int _nowLevel;
        [SerializeField]
        private int _upDateMoney;
        [SerializeField]
        private float _speed;
        [SerializeField]
        private float _handl;
        [SerializeField]
        private float _speedAdd;
        [SerializeField]
        private float _handlAdd;
        [SerializeField]
        private string _toshow;
        [SerializeField]
        private string _fullUpdatekey;
        [SerializeField]
        private string _unlockCarType;
        [SerializeField]
        private string _buycarneedrealmoney;
        [SerializeField]
        private string _buycarkeykey;
        /// <summary>
        /// In the record dictionary these four item fields are stored as a string that names
        /// another record, not as the item itself; LoadFromDict and the item resets resolve that
        /// string through GDEDataManager.DataDictionary.
        /// </summary>
        [SerializeField]
        private GDEItemData _nowpaint;
        [SerializeField]
        private GDEItemData _temppaint;
        [SerializeField]
        private GDEItemData _nowwheel;
        [SerializeField]
        private GDEItemData _tempwheel;
        /// <summary>
        /// These lists are plain public fields with no change tracking. Adding, removing or
        /// replacing elements never reaches GDEDataManager until the matching Set_ method is
        /// called.
        /// </summary>
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public List<GDEItemData> borad_list;
        
        /// <summary>
        /// Starts with no record key. LoadFromDict and LoadFromSavedData both assign _key, and
        /// every setter, Set_ and Reset_ method builds its storage key from it, so one of the Load
        /// methods should run first.
        /// </summary>
        public GDECarData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Only stores the key and loads nothing, so the fields keep their C# defaults (false, 0,
        /// null, and null lists) until a Load method runs.
        /// </summary>
        public GDECarData( string key )
        {
            _key = key;
        }
        
        /// <summary>
        /// Each name is used in two ways: as a key inside the dictionary read by LoadFromDict and
        /// the Reset_ methods, and as the suffix of the GDEDataManager key. For example, with
        /// record key "car3", speed is stored under "car3_speed". Renaming one stops existing
        /// stored values from being found. The names are static but not readonly, so reassigning
        /// one would affect every instance.
        /// </summary>
        static string showNewCarFlagKey = "showNewCarFlag";
        static string isSchoolBusKey = "isSchoolBus";
        static string isAvailableNowKey = "isAvailableNow";
        static string isunlcokKey = "isunlcok";
        static string numberKey = "number";
        static string moneyKey = "money";
        static string nowLanLevelKey = "nowLanLevel";
        static string nowLevelKey = "nowLevel";
        static string upDateMoneyKey = "upDateMoney";
        static string speedKey = "speed";
        static string handlKey = "handl";
        static string speedAddKey = "speedAdd";
        static string handlAddKey = "handlAdd";
        static string toshowKey = "toshow";
        static string fullUpdatekeyKey = "fullUpdatekey";
        static string unlockCarTypeKey = "unlockCarType";
        static string buycarneedrealmoneyKey = "buycarneedrealmoney";
        static string buycarkeykeyKey = "buycarkeykey";
        static string nowpaintKey = "nowpaint";
        static string temppaintKey = "temppaint";
        static string nowwheelKey = "nowwheel";
        static string tempwheelKey = "tempwheel";
        static string paint_listKey = "paint_list";
        static string wheel_listKey = "wheel_list";
        static string borad_listKey = "borad_list";
        
        /// <summary>
        /// Every property below follows this pattern: the getter returns the backing field, and the
        /// setter updates the field and calls GDEDataManager only when the new value differs, so
        /// assigning the current value makes no call.
        /// </summary>
        public bool showNewCarFlag
        {
            get
            {
                return _showNewCarFlag;
            }
            set
            {
                if( _showNewCarFlag != value )
                {
                    _showNewCarFlag = value;
                    // The storage key is composed on each write. For example, record "car3"
                    // setting this flag to true calls SetBool("car3_showNewCarFlag", true).
                    GDEDataManager.SetBool( _key + "_" + showNewCarFlagKey, _showNewCarFlag );
                }
            }
        }
        
        
        
        public bool isSchoolBus
        {
            get
            {
                return _isSchoolBus;
            }
            set
            {
                if( _isSchoolBus != value )
                {
                    _isSchoolBus = value;
                    GDEDataManager.SetBool( _key + "_" + isSchoolBusKey, _isSchoolBus );
                }
            }
        }
        
        
        
        public bool isAvailableNow
        {
            get
            {
                return _isAvailableNow;
            }
            set
            {
                if( _isAvailableNow != value )
                {
                    _isAvailableNow = value;
                    GDEDataManager.SetBool( _key + "_" + isAvailableNowKey, _isAvailableNow );
                }
            }
        }
        
        
        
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
        
        
        
        public int number
        {
            get
            {
                return _number;
            }
            set
            {
                if( _number != value )
                {
                    _number = value;
                    GDEDataManager.SetInt( _key + "_" + numberKey, _number );
                }
            }
        }
        
        
        
        /// <summary>
        /// Worked case: on record "car3", changing money from 500 to 800 calls SetInt("car3_money",
        /// 800); assigning 800 again fails the inequality check and writes nothing.
        /// </summary>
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
        
        
        
        public int nowLanLevel
        {
            get
            {
                return _nowLanLevel;
            }
            set
            {
                if( _nowLanLevel != value )
                {
                    _nowLanLevel = value;
                    GDEDataManager.SetInt( _key + "_" + nowLanLevelKey, _nowLanLevel );
                }
            }
        }
        
        
        
        public int nowLevel
        {
            get
            {
                return _nowLevel;
            }
            set
            {
                if( _nowLevel != value )
                {
                    _nowLevel = value;
                    GDEDataManager.SetInt( _key + "_" + nowLevelKey, _nowLevel );
                }
            }
        }
        
        
        
        public int upDateMoney
        {
            get
            {
                return _upDateMoney;
            }
            set
            {
                if( _upDateMoney != value )
                {
                    _upDateMoney = value;
                    GDEDataManager.SetInt( _key + "_" + upDateMoneyKey, _upDateMoney );
                }
            }
        }
        
        
        
        /// <summary>
        /// Float inequality is exact, so a value that differs only in its last bits still triggers
        /// SetFloat. NaN is unequal to itself, so assigning NaN writes every time.
        /// </summary>
        public float speed
        {
            get
            {
                return _speed;
            }
            set
            {
                if( _speed != value )
                {
                    _speed = value;
                    GDEDataManager.SetFloat( _key + "_" + speedKey, _speed );
                }
            }
        }
        
        
        
        public float handl
        {
            get
            {
                return _handl;
            }
            set
            {
                if( _handl != value )
                {
                    _handl = value;
                    GDEDataManager.SetFloat( _key + "_" + handlKey, _handl );
                }
            }
        }
        
        
        
        public float speedAdd
        {
            get
            {
                return _speedAdd;
            }
            set
            {
                if( _speedAdd != value )
                {
                    _speedAdd = value;
                    GDEDataManager.SetFloat( _key + "_" + speedAddKey, _speedAdd );
                }
            }
        }
        
        
        
        public float handlAdd
        {
            get
            {
                return _handlAdd;
            }
            set
            {
                if( _handlAdd != value )
                {
                    _handlAdd = value;
                    GDEDataManager.SetFloat( _key + "_" + handlAddKey, _handlAdd );
                }
            }
        }
        
        
        
        /// <summary>
        /// String != compares contents, so assigning an equal string built elsewhere writes
        /// nothing. Changing between null and a non-null string does write.
        /// </summary>
        public string toshow
        {
            get
            {
                return _toshow;
            }
            set
            {
                if( _toshow != value )
                {
                    _toshow = value;
                    GDEDataManager.SetString( _key + "_" + toshowKey, _toshow );
                }
            }
        }
        
        
        
        public string fullUpdatekey
        {
            get
            {
                return _fullUpdatekey;
            }
            set
            {
                if( _fullUpdatekey != value )
                {
                    _fullUpdatekey = value;
                    GDEDataManager.SetString( _key + "_" + fullUpdatekeyKey, _fullUpdatekey );
                }
            }
        }
        
        
        
        public string unlockCarType
        {
            get
            {
                return _unlockCarType;
            }
            set
            {
                if( _unlockCarType != value )
                {
                    _unlockCarType = value;
                    GDEDataManager.SetString( _key + "_" + unlockCarTypeKey, _unlockCarType );
                }
            }
        }
        
        
        
        public string buycarneedrealmoney
        {
            get
            {
                return _buycarneedrealmoney;
            }
            set
            {
                if( _buycarneedrealmoney != value )
                {
                    _buycarneedrealmoney = value;
                    GDEDataManager.SetString( _key + "_" + buycarneedrealmoneyKey, _buycarneedrealmoney );
                }
            }
        }
        
        
        
        public string buycarkeykey
        {
            get
            {
                return _buycarkeykey;
            }
            set
            {
                if( _buycarkeykey != value )
                {
                    _buycarkeykey = value;
                    GDEDataManager.SetString( _key + "_" + buycarkeykeyKey, _buycarkeykey );
                }
            }
        }
        
        
        
        /// <summary>
        /// Unless GDEItemData defines its own != operator, this compares references. Changing the
        /// current item in place and assigning the same object back therefore writes nothing.
        /// </summary>
        public GDEItemData nowpaint
        {
            get
            {
                return _nowpaint;
            }
            set
            {
                if( _nowpaint != value )
                {
                    _nowpaint = value;
                    GDEDataManager.SetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint );
                }
            }
        }
        
        
        
        public GDEItemData temppaint
        {
            get
            {
                return _temppaint;
            }
            set
            {
                if( _temppaint != value )
                {
                    _temppaint = value;
                    GDEDataManager.SetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint );
                }
            }
        }
        
        
        
        /// <summary>
        /// Same reference-based change check and SetCustom write as nowpaint, under the nowwheel
        /// suffix.
        /// </summary>
        public GDEItemData nowwheel
        {
            get
            {
                return _nowwheel;
            }
            set
            {
                if( _nowwheel != value )
                {
                    _nowwheel = value;
                    GDEDataManager.SetCustom<GDEItemData>( _key + "_" + nowwheelKey, _nowwheel );
                }
            }
        }
        
        
        
        public GDEItemData tempwheel
        {
            get
            {
                return _tempwheel;
            }
            set
            {
                if( _tempwheel != value )
                {
                    _tempwheel = value;
                    GDEDataManager.SetCustom<GDEItemData>( _key + "_" + tempwheelKey, _tempwheel );
                }
            }
        }
        
        
        /// <summary>
        /// Writes whatever paint_list currently references, null included, under the composite key.
        /// Call it after changing the list, because the field itself has no setter.
        /// </summary>
        public void Set_paint_list()
        {
            GDEDataManager.SetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
        }
        /// <summary>
        /// Same as Set_paint_list for wheel_list; changes to wheel_list are stored only when this
        /// runs.
        /// </summary>
        public void Set_wheel_list()
        {
            GDEDataManager.SetCustomList<GDEItemData>( _key + "_" + wheel_listKey, wheel_list );
        }
        /// <summary>
        /// Same as Set_paint_list for borad_list, under the borad_list suffix.
        /// </summary>
        public void Set_borad_list()
        {
            GDEDataManager.SetCustomList<GDEItemData>( _key + "_" + borad_listKey, borad_list );
        }
        

        //  Loads each variable from a Dictionary
        public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
        {
            // _key is assigned first, so the null branch and the closing LoadFromSavedData call
            // both build their keys from dataKey.
            _key = dataKey;
            // With no dictionary, only GDEDataManager supplies values, and each read gets the
            // field's current contents as its second argument.
            if( dict == null )
            {
                LoadFromSavedData( dataKey );
                return;
            }
            
            // Each TryGet call passes a backing field as an out argument, and C# requires the
            // callee to assign it. Every field is therefore overwritten here even when its key is
            // missing from dict; the TryGet helper decides the value in that case. Fields are
            // written directly, so no setter or Set call fires while loading.
            dict.TryGetBool( showNewCarFlagKey, out _showNewCarFlag );
            dict.TryGetBool( isSchoolBusKey, out _isSchoolBus );
            dict.TryGetBool( isAvailableNowKey, out _isAvailableNow );
            dict.TryGetBool( isunlcokKey, out _isunlcok );
            dict.TryGetInt( numberKey, out _number );
            dict.TryGetInt( moneyKey, out _money );
            dict.TryGetInt( nowLanLevelKey, out _nowLanLevel );
            dict.TryGetInt( nowLevelKey, out _nowLevel );
            dict.TryGetInt( upDateMoneyKey, out _upDateMoney );
            dict.TryGetFloat( speedKey, out _speed );
            dict.TryGetFloat( handlKey, out _handl );
            dict.TryGetFloat( speedAddKey, out _speedAdd );
            dict.TryGetFloat( handlAddKey, out _handlAdd );
            dict.TryGetString( toshowKey, out _toshow );
            dict.TryGetString( fullUpdatekeyKey, out _fullUpdatekey );
            dict.TryGetString( unlockCarTypeKey, out _unlockCarType );
            dict.TryGetString( buycarneedrealmoneyKey, out _buycarneedrealmoney );
            dict.TryGetString( buycarkeykeyKey, out _buycarkeykey );
            // The dictionary gives the nested item's record key as a string. That string is then
            // looked up in GDEDataManager.DataDictionary to get the GDEItemData object, so the
            // item must be registered there under that key.
            string dataKey_nowpaint;
            dict.TryGetString( nowpaintKey , out dataKey_nowpaint);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey_nowpaint, out _nowpaint );
            string dataKey_temppaint;
            dict.TryGetString( temppaintKey , out dataKey_temppaint);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey_temppaint, out _temppaint );
            string dataKey_nowwheel;
            dict.TryGetString( nowwheelKey , out dataKey_nowwheel);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey_nowwheel, out _nowwheel );
            string dataKey_tempwheel;
            dict.TryGetString( tempwheelKey , out dataKey_tempwheel);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey_tempwheel, out _tempwheel );
            // Lists are read straight from dict as GDEItemData lists, without the string-key
            // lookup used for single items.
            dict.TryGetCustomList<GDEItemData>( paint_listKey, out paint_list );
            dict.TryGetCustomList<GDEItemData>( wheel_listKey, out wheel_list );
            dict.TryGetCustomList<GDEItemData>( borad_listKey, out borad_list );
            // Runs last, so every value just read from dict becomes the second argument of the
            // matching GDEDataManager read, and the returned value replaces it. The dictionary is
            // read first and the GDEDataManager values are applied over it.
            LoadFromSavedData( dataKey );
        }
        
        //  Load Each variable from GDEDataManager
        public override void LoadFromSavedData( string dataKey )
        {
            // Sets _key again because this method can also be called on its own, not only through
            // LoadFromDict.
            _key = dataKey;
            // Each read passes the field's current value as the second argument. For example, if
            // LoadFromDict left _money at 500, GetInt("car3_money", 500) decides the final value.
            // Assigning backing fields directly keeps loading from calling any Set method.
            _showNewCarFlag = GDEDataManager.GetBool( _key + "_" + showNewCarFlagKey, _showNewCarFlag );
            _isSchoolBus = GDEDataManager.GetBool( _key + "_" + isSchoolBusKey, _isSchoolBus );
            _isAvailableNow = GDEDataManager.GetBool( _key + "_" + isAvailableNowKey, _isAvailableNow );
            _isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
            _number = GDEDataManager.GetInt( _key + "_" + numberKey, _number );
            _money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
            _nowLanLevel = GDEDataManager.GetInt( _key + "_" + nowLanLevelKey, _nowLanLevel );
            _nowLevel = GDEDataManager.GetInt( _key + "_" + nowLevelKey, _nowLevel );
            _upDateMoney = GDEDataManager.GetInt( _key + "_" + upDateMoneyKey, _upDateMoney );
            _speed = GDEDataManager.GetFloat( _key + "_" + speedKey, _speed );
            _handl = GDEDataManager.GetFloat( _key + "_" + handlKey, _handl );
            _speedAdd = GDEDataManager.GetFloat( _key + "_" + speedAddKey, _speedAdd );
            _handlAdd = GDEDataManager.GetFloat( _key + "_" + handlAddKey, _handlAdd );
            _toshow = GDEDataManager.GetString( _key + "_" + toshowKey, _toshow );
            _fullUpdatekey = GDEDataManager.GetString( _key + "_" + fullUpdatekeyKey, _fullUpdatekey );
            _unlockCarType = GDEDataManager.GetString( _key + "_" + unlockCarTypeKey, _unlockCarType );
            _buycarneedrealmoney = GDEDataManager.GetString( _key + "_" + buycarneedrealmoneyKey, _buycarneedrealmoney );
            _buycarkeykey = GDEDataManager.GetString( _key + "_" + buycarkeykeyKey, _buycarkeykey );
            // Item fields are read here with GetCustom under the composite key, instead of through
            // the DataDictionary lookup that LoadFromDict uses.
            _nowpaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowpaintKey , _nowpaint);
            _temppaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + temppaintKey , _temppaint);
            _nowwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowwheelKey , _nowwheel);
            _tempwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + tempwheelKey , _tempwheel);
            // The returned list is assigned to the public field without calling Set_paint_list, so
            // loading stores nothing back.
            paint_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
            wheel_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + wheel_listKey, wheel_list );
            borad_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + borad_listKey, borad_list );
        }

        //  Reset showNewCarFlag to the value that is saved in GDE
        public void Reset_showNewCarFlag()
        {
            // ResetToDefault receives the record key and the field name separately, not the
            // composite storage key used by the setters.
            GDEDataManager.ResetToDefault( _key, showNewCarFlagKey );
            Dictionary<string, object> _dict;
            // The record dictionary is fetched again after the reset so that the re-read below
            // sees the updated value. The result is written to the backing field, so SetBool is
            // not called.
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetBool( showNewCarFlagKey , out _showNewCarFlag );
        }
        
        //  Reset isSchoolBus to the value that is saved in GDE
        public void Reset_isSchoolBus()
        {
            // Same three steps as Reset_showNewCarFlag: reset the field in GDEDataManager, fetch
            // the record dictionary again, and re-read the flag into its backing field.
            GDEDataManager.ResetToDefault( _key, isSchoolBusKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetBool( isSchoolBusKey , out _isSchoolBus );
        }
        
        //  Reset isAvailableNow to the value that is saved in GDE
        public void Reset_isAvailableNow()
        {
            GDEDataManager.ResetToDefault( _key, isAvailableNowKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetBool( isAvailableNowKey , out _isAvailableNow );
        }
        
        //  Reset isunlcok to the value that is saved in GDE
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault( _key, isunlcokKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetBool( isunlcokKey , out _isunlcok );
        }
        
        //  Reset number to the value that is saved in GDE
        public void Reset_number()
        {
            // As with the bool resets, the out argument means _number is always reassigned from
            // whatever the fresh dictionary gives.
            GDEDataManager.ResetToDefault( _key, numberKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetInt( numberKey , out _number );
        }
        
        //  Reset money to the value that is saved in GDE
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault( _key, moneyKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetInt( moneyKey , out _money );
        }
        
        //  Reset nowLanLevel to the value that is saved in GDE
        public void Reset_nowLanLevel()
        {
            GDEDataManager.ResetToDefault( _key, nowLanLevelKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetInt( nowLanLevelKey , out _nowLanLevel );
        }
        
        //  Reset nowLevel to the value that is saved in GDE
        public void Reset_nowLevel()
        {
            GDEDataManager.ResetToDefault( _key, nowLevelKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetInt( nowLevelKey , out _nowLevel );
        }
        
        //  Reset upDateMoney to the value that is saved in GDE
        public void Reset_upDateMoney()
        {
            GDEDataManager.ResetToDefault( _key, upDateMoneyKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetInt( upDateMoneyKey , out _upDateMoney );
        }
        
        //  Reset speed to the value that is saved in GDE
        public void Reset_speed()
        {
            // Float resets follow the same steps; the re-read float goes straight into the backing
            // field, skipping the setter's change check.
            GDEDataManager.ResetToDefault( _key, speedKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetFloat( speedKey , out _speed );
        }
        
        //  Reset handl to the value that is saved in GDE
        public void Reset_handl()
        {
            GDEDataManager.ResetToDefault( _key, handlKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetFloat( handlKey , out _handl );
        }
        
        //  Reset speedAdd to the value that is saved in GDE
        public void Reset_speedAdd()
        {
            GDEDataManager.ResetToDefault( _key, speedAddKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetFloat( speedAddKey , out _speedAdd );
        }
        
        //  Reset handlAdd to the value that is saved in GDE
        public void Reset_handlAdd()
        {
            GDEDataManager.ResetToDefault( _key, handlAddKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetFloat( handlAddKey , out _handlAdd );
        }
        
        //  Reset toshow to the value that is saved in GDE
        public void Reset_toshow()
        {
            // String resets follow the same steps; if the fresh dictionary has no toshow entry,
            // the TryGetString helper decides what _toshow becomes.
            GDEDataManager.ResetToDefault( _key, toshowKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetString( toshowKey , out _toshow );
        }
        
        //  Reset fullUpdatekey to the value that is saved in GDE
        public void Reset_fullUpdatekey()
        {
            GDEDataManager.ResetToDefault( _key, fullUpdatekeyKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetString( fullUpdatekeyKey , out _fullUpdatekey );
        }
        
        //  Reset unlockCarType to the value that is saved in GDE
        public void Reset_unlockCarType()
        {
            GDEDataManager.ResetToDefault( _key, unlockCarTypeKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetString( unlockCarTypeKey , out _unlockCarType );
        }
        
        //  Reset buycarneedrealmoney to the value that is saved in GDE
        public void Reset_buycarneedrealmoney()
        {
            GDEDataManager.ResetToDefault( _key, buycarneedrealmoneyKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetString( buycarneedrealmoneyKey , out _buycarneedrealmoney );
        }
        
        //  Reset buycarkeykey to the value that is saved in GDE
        public void Reset_buycarkeykey()
        {
            GDEDataManager.ResetToDefault( _key, buycarkeykeyKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetString( buycarkeykeyKey , out _buycarkeykey );
        }
        
        //  Reset nowpaint to the value that is saved in GDE
        public void Reset_nowpaint()
        {
            // An item reset has more steps than a scalar reset: reset the key, resolve the stored
            // item name, read the composite key, then reset the nested item itself.
            GDEDataManager.ResetToDefault( _key, nowpaintKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            // The fresh dictionary holds the item's record key, which is resolved through
            // DataDictionary into _nowpaint, the same way LoadFromDict does it.
            string dataKey;
            _dict.TryGetString( nowpaintKey , out dataKey);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey, out _nowpaint );
            // The resolved item is then passed as the second argument to GetCustom, and the result
            // goes through the nowpaint setter. If GetCustom returns the same object just stored
            // in _nowpaint, nothing is written; if it returns a different one, SetCustom stores
            // it.
            this.nowpaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowpaintKey, _nowpaint);
            // Runs the nested item's own ResetAll on whichever object the previous step left in
            // nowpaint.
            this.nowpaint.ResetAll();
        }
        
        //  Reset temppaint to the value that is saved in GDE
        public void Reset_temppaint()
        {
            // Same sequence as Reset_nowpaint, applied to temppaint and its key.
            GDEDataManager.ResetToDefault( _key, temppaintKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            string dataKey;
            _dict.TryGetString( temppaintKey , out dataKey);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey, out _temppaint );
            this.temppaint = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + temppaintKey, _temppaint);
            this.temppaint.ResetAll();
        }
        
        //  Reset nowwheel to the value that is saved in GDE
        public void Reset_nowwheel()
        {
            // Same sequence as Reset_nowpaint, applied to nowwheel: resolve by name, read the
            // composite key through the setter, then reset the nested item.
            GDEDataManager.ResetToDefault( _key, nowwheelKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            string dataKey;
            _dict.TryGetString( nowwheelKey , out dataKey);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey, out _nowwheel );
            this.nowwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + nowwheelKey, _nowwheel);
            this.nowwheel.ResetAll();
        }
        
        //  Reset tempwheel to the value that is saved in GDE
        public void Reset_tempwheel()
        {
            // Same sequence as Reset_nowpaint, applied to tempwheel.
            GDEDataManager.ResetToDefault( _key, tempwheelKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            string dataKey;
            _dict.TryGetString( tempwheelKey , out dataKey);
            GDEDataManager.DataDictionary.TryGetCustom( dataKey, out _tempwheel );
            this.tempwheel = GDEDataManager.GetCustom<GDEItemData>( _key + "_" + tempwheelKey, _tempwheel);
            this.tempwheel.ResetAll();
        }
        
        //  Reset paint_list to the value that is saved in GDE
        public void Reset_paint_list()
        {
            // List reset: reset the key, re-read the list from the fresh dictionary, read the
            // composite key, then reset each element.
            GDEDataManager.ResetToDefault( _key, paint_listKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetCustomList<GDEItemData>( paint_listKey, out paint_list );
            // The result is assigned to the field directly, not through Set_paint_list, so no
            // SetCustomList call happens here.
            this.paint_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + paint_listKey, paint_list );
            // Calls ResetAll on every element; an empty list does nothing.
            paint_list.ForEach( x => x.ResetAll() );
        }
        
        //  Reset wheel_list to the value that is saved in GDE
        public void Reset_wheel_list()
        {
            // Same sequence as Reset_paint_list, applied to wheel_list and its elements.
            GDEDataManager.ResetToDefault( _key, wheel_listKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetCustomList<GDEItemData>( wheel_listKey, out wheel_list );
            this.wheel_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + wheel_listKey, wheel_list );
            wheel_list.ForEach( x => x.ResetAll() );
        }
        
        //  Reset borad_list to the value that is saved in GDE
        public void Reset_borad_list()
        {
            // Same sequence as Reset_paint_list, applied to borad_list and its elements.
            GDEDataManager.ResetToDefault( _key, borad_listKey );
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            _dict.TryGetCustomList<GDEItemData>( borad_listKey, out borad_list );
            this.borad_list = GDEDataManager.GetCustomList<GDEItemData>( _key + "_" + borad_listKey, borad_list );
            borad_list.ForEach( x => x.ResetAll() );
        }
        
        //  Resets all the values to match whats in GDE
        public void ResetAll()
        {
            // First resets all 25 field keys declared above, each exactly once. The order here
            // does not match the declaration order, so check against the key list when adding a
            // field.
            GDEDataManager.ResetToDefault( _key, numberKey );
            GDEDataManager.ResetToDefault( _key, showNewCarFlagKey );
            GDEDataManager.ResetToDefault( _key, isSchoolBusKey );
            GDEDataManager.ResetToDefault( _key, isAvailableNowKey );
            GDEDataManager.ResetToDefault( _key, isunlcokKey );
            GDEDataManager.ResetToDefault( _key, moneyKey );
            GDEDataManager.ResetToDefault( _key, speedKey );
            GDEDataManager.ResetToDefault( _key, handlKey );
            GDEDataManager.ResetToDefault( _key, nowLanLevelKey );
            GDEDataManager.ResetToDefault( _key, nowLevelKey );
            GDEDataManager.ResetToDefault( _key, nowpaintKey );
            GDEDataManager.ResetToDefault( _key, temppaintKey );
            GDEDataManager.ResetToDefault( _key, nowwheelKey );
            GDEDataManager.ResetToDefault( _key, tempwheelKey );
            GDEDataManager.ResetToDefault( _key, toshowKey );
            GDEDataManager.ResetToDefault( _key, paint_listKey );
            GDEDataManager.ResetToDefault( _key, wheel_listKey );
            GDEDataManager.ResetToDefault( _key, borad_listKey );
            GDEDataManager.ResetToDefault( _key, speedAddKey );
            GDEDataManager.ResetToDefault( _key, handlAddKey );
            GDEDataManager.ResetToDefault( _key, upDateMoneyKey );
            GDEDataManager.ResetToDefault( _key, fullUpdatekeyKey );
            GDEDataManager.ResetToDefault( _key, unlockCarTypeKey );
            GDEDataManager.ResetToDefault( _key, buycarneedrealmoneyKey );
            GDEDataManager.ResetToDefault( _key, buycarkeykeyKey );
            // The seven item and list resets call ResetToDefault again for their own keys. They
            // also do what the loop above cannot: resolve the nested items again and run ResetAll
            // on each of them and on every list element.
            this.Reset_nowpaint();
            this.Reset_temppaint();
            this.Reset_nowwheel();
            this.Reset_tempwheel();
            this.Reset_paint_list();
            this.Reset_wheel_list();
            this.Reset_borad_list();
            // Finally reloads the whole record through LoadFromDict. If Get gives a null
            // dictionary, LoadFromDict falls back to LoadFromSavedData, so either way every
            // backing field is re-read after the resets.
            Dictionary<string, object> _dict;
            GDEDataManager.Get( _key, out _dict );
            LoadFromDict( _key , _dict );
        }
    }
}
