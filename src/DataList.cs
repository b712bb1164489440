/*
 * Stores DataUnit values in a list, each keyed by its own _id. Int, object and string keys all map
 * onto that id, with strings hashed by Animator.StringToHash, and lookups scan the list in
 * insertion order. The static ValueOp and Cmp apply an assignment, arithmetic, logical or
 * comparison step between two units, switching on the left unit's ValueType to pick the stored
 * field they use. UserField and BaseField units hold an index instead of a value. ValueOp, Cmp and
 * DataListTransfer follow that index into the UnityAI's userData or baseData. ToParams flattens
 * the list into an object array in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using f = ValueOperation.Operation;
using this_dataunit = System.Collections.Generic.List<DataUnit>;

// 数据单元列表
[Serializable]
public class DataList
{
    /// <summary>
    /// Backing store in insertion order. AddInputDataUnit does not check for an existing id, so two
    /// entries can share one key; lookups then see the first and RemoveInputDataUnit drops both.
    /// </summary>
    public List<DataUnit> _data;

    /// <summary>
    /// Fallback returned by the indexer getters when a key is missing, so those getters never
    /// return null; the same instance serves every miss.
    /// </summary>
    static DataUnit s__getDataUnit = new DataUnit(0);

    static DataList s_singleton;

    /// <summary>
    /// One shared empty list, for triggers that carry no parameters.
    /// </summary>
    public static DataList singleton
    {
        get
        {
            // Created on the first read and reused afterwards, so every caller of singleton gets
            // the same instance.
            if (s_singleton == null)
            {
                s_singleton = new DataList();
            }
            return s_singleton;
        }
    }

    public DataList()
    {
        // Gives a newly built list an empty backing list, so members can use _data without null
        // checks.
        if (_data == null)
        {
            _data = new List<DataUnit>();
        }
    }

    /// <summary>
    /// 比较运算结果
    /// </summary>
    public enum CmpResult
    {
        /// <summary>
        /// Then means the comparison held and Else that it did not. Cmp returns None when it cannot
        /// compare the left unit's type or op, or when a field reference has no unityAI to resolve
        /// against.
        /// </summary>
        Then,
        Else,
        None,
    }

    /// <summary>
    /// 赋值操作
    /// </summary>
    public enum VAROP
    {
        /// <summary>
        /// In ValueOp, _赋值 copies the right value and _累加 to _累除 add, subtract, multiply or divide
        /// it into the left. _非 turns 0 into 1 and any non-zero into 0, ignoring the right side. _与
        /// and _或 are bitwise AND and OR on the ints.
        /// </summary>
        _赋值,
        _累加,
        _累减,
        _累乘,
        _累除,
        _非,
        _与,
        _或,
    }

    // 值类型
    [Serializable]
    public enum ValueType
    {
        /// <summary>
        /// ToParams shows which DataUnit field carries each type. None, Int, Bool, Enum, EnumBit
        /// and the toggles use _intV; Float uses x of _vector3V; Vector2 and Vector3 use _vector3V;
        /// String uses _stringV; Object uses _objectV; UserObject uses _userObjectManage. UserField
        /// and BaseField keep an index in _intV.
        /// </summary>
        None,
        Int,
        Float,
        String,
        Bool,
        Object,
        Vector3,
        Enum,
        Vector2,
        ToggleVerticalBegin,
        ToggleVerticalEnd,
        ToggleHorizontalBegin,
        ToggleHorizontalEnd,
        EnumBit,
        UserObject,
        UserField,
        BaseField,
    }

    /// <summary>
    /// Changes dataUnitL in place and only reads dataUnitR. Unsupported pairs do nothing: Object
    /// and String take only _赋值, Float has no logical ops and Bool has no arithmetic. None,
    /// Vector2, Vector3, UserObject and the toggle types have no case at all.
    /// </summary>
    public static void ValueOp(DataUnit dataUnitL, DataList.VAROP varop, DataUnit dataUnitR, UnityAI unityAI)
    {
        switch (dataUnitL.valueType)
        {
            case ValueType.Bool:
                switch (varop)
                {
                    case VAROP._赋值:
                        // Bool flags are stored as ints in _intV, so copying the int copies the
                        // flag.
                        dataUnitL._intV = dataUnitR._intV;

                        break;
                    case VAROP._非:

                        if (dataUnitL._intV != 0)
                        {
                            dataUnitL._intV = 0;
                        }
                        else
                        {
                            dataUnitL._intV = 1;
                        }
                        break;
                    case VAROP._与:
                        // Bitwise on the stored ints. With flags kept as 0 or 1 this acts as
                        // logical AND, but 2 & 1 gives 0.
                        dataUnitL._intV = dataUnitL._intV & dataUnitR._intV;
                        break;
                    case VAROP._或:
                        dataUnitL._intV = dataUnitL._intV | dataUnitR._intV;
                        break;
                }

                break;
            case ValueType.Object:
                switch (varop)
                {
                    case VAROP._赋值:
                        dataUnitL._objectV = dataUnitR._objectV;
                        break;
                }
                break;
            case ValueType.Int:
                {
                    switch (varop)
                    {
                        case VAROP._赋值:
                            dataUnitL._intV = dataUnitR._intV;
                            break;
                        case VAROP._累加:
                            dataUnitL._intV += dataUnitR._intV;
                            break;
                        case VAROP._累减:
                            dataUnitL._intV -= dataUnitR._intV;
                            break;
                        case VAROP._累乘:
                            dataUnitL._intV *= dataUnitR._intV;
                            break;
                        case VAROP._累除:
                            // Integer division truncates toward zero: 7 / 2 leaves 3 and -7 / 2
                            // leaves -3. A zero divisor throws DivideByZeroException.
                            dataUnitL._intV /= dataUnitR._intV;
                            break;
                        case VAROP._非:

                            if (dataUnitL._intV != 0)
                            {
                                dataUnitL._intV = 0;
                            }
                            else
                            {
                                dataUnitL._intV = 1;
                            }
                            break;
                        case VAROP._与:
                            dataUnitL._intV = dataUnitL._intV & dataUnitR._intV;
                            break;
                        case VAROP._或:
                            dataUnitL._intV = dataUnitL._intV | dataUnitR._intV;
                            break;
                    }
                }
                break;
            case ValueType.Float:
                switch (varop)
                {
                    case VAROP._赋值:
                        // Floats live in component 0 (x) of _vector3V. No float operation here
                        // touches y or z.
                        dataUnitL._vector3V[0] = dataUnitR._vector3V[0];
                        break;
                    case VAROP._累加:
                        dataUnitL._vector3V[0] += dataUnitR._vector3V[0];
                        break;
                    case VAROP._累减:

                        dataUnitL._vector3V[0] -= dataUnitR._vector3V[0];
                        break;
                    case VAROP._累乘:

                        dataUnitL._vector3V[0] *= dataUnitR._vector3V[0];
                        break;
                    case VAROP._累除:

                        // Float division by zero does not throw: 1 / 0 gives positive infinity and
                        // 0 / 0 gives NaN.
                        dataUnitL._vector3V[0] /= dataUnitR._vector3V[0];
                        break;
                }
                break;
            case ValueType.String:
                switch (varop)
                {
                    case VAROP._赋值:

                        // Builds a new string instance from the right side's characters instead of
                        // storing the right side's reference.
                        dataUnitL._stringV = new string(dataUnitR._stringV.ToCharArray());
                        break;
                }
                break;
            case ValueType.Enum:
                switch (varop)
                {
                    case VAROP._赋值:
                        // Enum uses the same int arithmetic as Int, so a result may match no
                        // declared member of the enum.
                        dataUnitL._intV = dataUnitR._intV;

                        break;
                    case VAROP._累加:
                        dataUnitL._intV += dataUnitR._intV;

                        break;
                    case VAROP._累减:
                        dataUnitL._intV -= dataUnitR._intV;

                        break;
                    case VAROP._累乘:
                        dataUnitL._intV *= dataUnitR._intV;

                        break;
                    case VAROP._累除:
                        dataUnitL._intV /= dataUnitR._intV;

                        break;
                    case VAROP._非:

                        if (dataUnitL._intV != 0)
                        {
                            dataUnitL._intV = 0;
                        }
                        else
                        {
                            dataUnitL._intV = 1;
                        }
                        break;
                    case VAROP._与:

                        // For EnumBit, _与 and _或 combine flag bits: 0b01 | 0b10 gives 0b11, which
                        // is 3.
                        dataUnitL._intV = dataUnitL._intV & dataUnitR._intV;
                        break;
                    case VAROP._或:

                        dataUnitL._intV = dataUnitL._intV | dataUnitR._intV;
                        break;
                }
                break;


            case ValueType.EnumBit:
                switch (varop)
                {
                    case VAROP._赋值:

                        dataUnitL._intV = dataUnitR._intV;
                        break;
                    case VAROP._累加:
                        dataUnitL._intV += dataUnitR._intV;

                        break;
                    case VAROP._累减:
                        dataUnitL._intV -= dataUnitR._intV;

                        break;
                    case VAROP._累乘:
                        dataUnitL._intV *= dataUnitR._intV;

                        break;
                    case VAROP._累除:
                        dataUnitL._intV /= dataUnitR._intV;

                        break;
                    case VAROP._非:

                        // _非 is not a bitwise complement here: 3 becomes 0 and 0 becomes 1, so
                        // every set flag is lost.
                        if (dataUnitL._intV != 0)
                        {
                            dataUnitL._intV = 0;
                        }
                        else
                        {
                            dataUnitL._intV = 1;
                        }
                        break;
                    case VAROP._与:

                        dataUnitL._intV = dataUnitL._intV & dataUnitR._intV;
                        break;
                    case VAROP._或:

                        dataUnitL._intV = dataUnitL._intV | dataUnitR._intV;
                        break;
                }
                break;

            // The left unit holds a field index in its int value; the referenced unit is fetched from
            // the character's user data and the operation recurses on it. A null unityAI makes
            // this a no-op.
            case ValueType.UserField:
                {
                    // 检查一下unityAI是否为空
                    if (unityAI == null)
                    {
                        break;
                    }
                    int N = dataUnitL;
                    DataUnit f = unityAI.userData.GetInputDataUnit(N);
                    // The fetched unit may itself be a UserField or BaseField, in which case the
                    // recursive call follows that reference too.
                    ValueOp(f, varop, dataUnitR, unityAI);
                }

                break;
            case ValueType.BaseField:
                {
                    // 检查一下unityAI是否为空
                    if (unityAI == null)
                    {
                        break;
                    }
                    int N = dataUnitL;
                    // Same as UserField, but the index points into unityAI.baseData.
                    DataUnit f = unityAI.baseData.GetInputDataUnit(N);
                    ValueOp(f, varop, dataUnitR, unityAI);
                }
                break;
        }
    }

    /// <summary>
    /// Reads both units and changes neither. The left unit's type decides how both sides are read,
    /// so the right side is cast to that type: an Int left against a Float right compares against
    /// (int)dataUnitR.
    /// </summary>
    public static CmpResult Cmp(DataUnit dataUnitL, ValueOperation.Operation op, DataUnit dataUnitR, UnityAI unityAI)
    {
        switch (dataUnitL.valueType)
        {
            case ValueType.Bool:
                // For Bool, only Equal and NotEqual can give Then; any other op ends in Else, not
                // None.
                if (op == f.Equal && (bool)dataUnitL == (bool)dataUnitR)
                {
                    return CmpResult.Then;
                }

                if (op == f.NotEqual && (bool)dataUnitL != (bool)dataUnitR)
                {
                    return CmpResult.Then;
                }

                return CmpResult.Else;
            case ValueType.Int:

                // ValueOperation.Cmp applies op to the two ints, and its bool result maps to Then
                // or Else.
                if (ValueOperation.Cmp(op, (int)dataUnitL, (int)dataUnitR))
                {
                    return CmpResult.Then;
                }
                return CmpResult.Else;
            case ValueType.Float:

                if (ValueOperation.Cmp(op, (float)dataUnitL, (float)dataUnitR))
                {
                    return CmpResult.Then;
                }
                return CmpResult.Else;
            case ValueType.String:
                // string.Equals is ordinal and case-sensitive, so "A" and "a" differ. Any op other
                // than Equal or NotEqual gives Else.
                if (op == f.Equal && ((string)dataUnitL).Equals((string)dataUnitR))
                {
                    return CmpResult.Then;
                }

                if (op == f.NotEqual && !((string)dataUnitL).Equals((string)dataUnitR))
                {
                    return CmpResult.Then;
                }


                return CmpResult.Else;
            case ValueType.Enum:

                if (ValueOperation.Cmp(op, (int)dataUnitL, (int)dataUnitR))
                {
                    return CmpResult.Then;
                }
                return CmpResult.Else;
            case ValueType.EnumBit:
                if (ValueOperation.Cmp(op, (int)dataUnitL, (int)dataUnitR))
                {
                    return CmpResult.Then;
                }
                return CmpResult.Else;
            case ValueType.UserField:
                {

                    int N = dataUnitL;
                    if (unityAI == null)
                    {
                        // None here, rather than Else, keeps an unresolved field apart from a
                        // comparison that was false.
                        return CmpResult.None;
                    }

                    DataUnit f = unityAI.userData.GetInputDataUnit(N);
                    // The resolved unit becomes the new left side, so its own type chooses how the
                    // comparison runs.
                    return Cmp(f, op, dataUnitR, unityAI);
                }
            case ValueType.BaseField:
                {
                    int N = dataUnitL;
                    if (unityAI == null)
                    {
                        return CmpResult.None;
                    }

                    DataUnit f = unityAI.baseData.GetInputDataUnit(N);
                    return Cmp(f, op, dataUnitR, unityAI);
                }
            case ValueType.Object:

                // Equal is Then when both sides are null or when Equals holds from either side.
                // Testing both directions lets a null left still match without calling a method on
                // it.
                if (op == f.Equal)
                {
                    if (dataUnitL._objectV == null && dataUnitR._objectV == null)
                    {
                        return CmpResult.Then;
                    }
                    if (dataUnitL._objectV != null && dataUnitL._objectV.Equals(dataUnitR._objectV))
                    {
                        return CmpResult.Then;
                    }
                    if (dataUnitR._objectV != null && dataUnitR._objectV.Equals(dataUnitL._objectV))
                    {
                        return CmpResult.Then;
                    }

                    return CmpResult.Else;
                }

                // The exact inverse of the Equal branch above.
                if (op == f.NotEqual)
                {
                    if (dataUnitL._objectV == null && dataUnitR._objectV == null)
                    {
                        return CmpResult.Else;
                    }
                    if (dataUnitL._objectV != null && dataUnitL._objectV.Equals(dataUnitR._objectV))
                    {
                        return CmpResult.Else;
                    }
                    if (dataUnitR._objectV != null && dataUnitR._objectV.Equals(dataUnitL._objectV))
                    {
                        return CmpResult.Else;
                    }

                    return CmpResult.Then;
                }

                // Any op other than Equal or NotEqual on Object leaves the switch and returns
                // None.
                break;
        }

        // Also reached for types with no case: None, Vector2, Vector3, UserObject and the toggles.
        return CmpResult.None;
    }

    /// <summary>
    /// 克隆
    /// </summary>
    public DataList Clone()
    {
        // Builds a new list holding DataUnit.Clone of each unit in the same order. How much each
        // copy shares with its source depends on DataUnit.Clone.
        DataList dataList = new DataList();
        for (int i = 0; i != _data.Count; i++)
        {
            dataList._data.Add(_data[i].Clone());
        }

        return dataList;
    }

    /// <summary>
    /// 清理
    /// </summary>
    public void Clear()
    {
        // Empties the list in place; units fetched earlier through the indexers are no longer part
        // of it.
        _data.Clear();
    }

    /// <summary>
    /// 传输类型
    /// </summary>
    public struct DataListTransfer
    {
        /// <summary>
        /// Both fields are null in a default struct, so Set must run before the indexer, ToParams
        /// or the conversion is used.
        /// </summary>
        UnityAI _unityAI;
        DataList _dataList;

        public void Set(DataList dataList, UnityAI unityAI)
        {
            _unityAI = unityAI;
            _dataList = dataList;
        }

        public DataUnit this[object key]
        {
            set
            {
                // Writes go into the wrapped list without resolving field references, so writing
                // to a UserField key changes that reference entry itself.
                _dataList[key] = value;
            }
            get
            {

                // key is typed object, so this binds to DataList's object indexer and goes through
                // Convert.ToInt32, not StringToHash. A missing key yields the shared fallback
                // unit.
                var temp = _dataList[key];
                switch (temp.valueType)
                {
                    case ValueType.UserField:
                        // A UserField or BaseField entry is swapped for the unit its _intV
                        // indexes: a UserField entry with _intV 3 returns unityAI.userData[3].
                        // Only one level is followed.
                        return _unityAI.userData[temp._intV];
                    case ValueType.BaseField:
                        return _unityAI.baseData[temp._intV];
                    default:
                        return temp;
                }
            }
        }

        public object[] ToParams()
        {
            // Field references come out as their raw int indexes here, unlike the indexer.
            return _dataList.ToParams();
        }

        public static implicit operator DataList(DataListTransfer dt)
        {
            // Returns the wrapped list itself, so changes made through either are seen by both.
            return dt._dataList;
        }
    }

    /// <summary>
    /// 获取或者设置当前数据
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public DataUnit this[object key]
    {
        set
        {
            // A string argument binds to the string indexer, so only values typed as object arrive
            // here. A boxed enum becomes its underlying number and a null key becomes 0.
            int N = Convert.ToInt32(key);
            DataUnit dataUnit = GetInputDataUnitNull(N);

            // An existing unit is written in place and keeps its _id, through Unite when
            // value.isOperatorNew is set and Voluation otherwise. A missing key stores value
            // itself with its _id set to the key.
            if (dataUnit != null)
            {
                if (value.isOperatorNew)
                {
                    DataUnit.Unite(dataUnit, value, dataUnit._id, dataUnit);
                }
                else
                {
                    DataUnit.Voluation(dataUnit, value, dataUnit._id);
                }
            }
            else
            {
                AddInputDataUnit(N, value);
            }
        }

        get
        {
            int N = Convert.ToInt32(key);
            DataUnit dataUnit = GetInputDataUnitNull(N);
            if (dataUnit != null)
            {
                return dataUnit;
            }

            // A miss adds nothing; the shared fallback unit is returned instead.
            return s__getDataUnit;
        }
    }

    /// <summary>
    /// 获取或者设置当前函数参
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public DataUnit this[int key]
    {
        set
        {
            // Same update-or-add rule as the object indexer, without the key conversion.
            DataUnit dataUnit = GetInputDataUnitNull(key);

            if (dataUnit != null)
            {
                if (value.isOperatorNew)
                {
                    DataUnit.Unite(dataUnit, value, dataUnit._id, dataUnit);
                }
                else
                {
                    DataUnit.Voluation(dataUnit, value, dataUnit._id);
                }
            }
            else
            {
                AddInputDataUnit(key, value);
            }
        }

        get
        {
            DataUnit dataUnit = GetInputDataUnitNull(key);
            if (dataUnit != null)
            {
                return dataUnit;
            }

            return s__getDataUnit;
        }
    }

    /// <summary>
    /// 获取或者设置当前函数参
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public DataUnit this[string index]
    {
        set
        {
            // Hashes the name and uses the int indexer, so string and int keys share one id space
            // and a string key matches the int key equal to its hash.
            this[Animator.StringToHash(index)] = value;
        }

        get
        {
            return this[Animator.StringToHash(index)];
        }
    }

    /// <summary>
    /// Contains a specific key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool ContainsKey(int key)
    {
        // Linear scan over every unit's _id.
        if (_data.FindIndex(f => { return f._id == key; }) == -1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Finds the index of a specific key
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public int FindKeyForIndex(int key)
    {
        // Position in _data of the first unit with that id, or -1; Replace relies on the -1.
        return _data.FindIndex(f => { return f._id == key; });
    }

    /// <summary>
    /// 用字符串作为键
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool ContainsKey(string index)
    {
        // Hashed the same way as the string indexer, so it finds entries stored by name.
        return ContainsKey(Animator.StringToHash(index));
    }

    /// <summary>
    /// 取得对应ID的输入，没有时返回没有初始化的输入
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public DataUnit GetInputDataUnit(int key)
    {
        // First-match linear search. A miss returns a fresh DataUnit that is not stored, so writes
        // to it are lost, unlike writes to the indexers' shared fallback.
        for (int i = 0; i != _data.Count; i++)
        {
            if (_data[i]._id == key)
            {
                return _data[i];
            }
        }

        return new DataUnit();
    }

    /// <summary>
    /// 如果没找到为null
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public DataUnit GetInputDataUnitNull(int key)
    {
        // The indexers use this null result to choose between updating a unit in place and adding
        // one.
        for (int i = 0; i != _data.Count; i++)
        {
            if (_data[i]._id == key)
            {
                return _data[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 添加数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="inputDataUnit"></param>
    public void AddInputDataUnit(int key, DataUnit inputDataUnit)
    {
        // Overwrites the unit's own _id and appends without looking for an existing entry, so two
        // calls with one key leave two entries.
        inputDataUnit._id = key;
        this._data.Add(inputDataUnit);
    }

    /// <summary>
    /// 移除key对应的数据
    /// </summary>
    /// <param name="key"></param>
    public void RemoveInputDataUnit(int key)
    {
        // Removes every entry with that id, duplicates included; an absent key leaves the list
        // unchanged.
        _data.RemoveAll(delegate (DataUnit dataUnit)
        {
            if (dataUnit._id == key)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        );
    }

    /// <summary>
    /// 替换、如果key不对也会直接添加
    /// </summary>
    /// <param name="key"></param>
    /// <param name="inputDataUnit"></param>
    public void Replace(int key, DataUnit inputDataUnit)
    {
        // Unlike the indexer setter, this puts the given instance into the list instead of writing
        // into the existing unit, and only the first match is replaced. The id is set before the
        // search, so both branches store a unit carrying the key.
        inputDataUnit._id = key;
        int index = FindKeyForIndex(key);
        if (index != -1)
        {
            _data[index] = inputDataUnit;
        }
        else
        {
            _data.Add(inputDataUnit);
        }
    }

    /// <summary>
    /// 取返回集合
    /// </summary>
    /// <returns></returns>
    public this_dataunit GetDataList()
    {
        // Returns the live backing list, not a copy, so edits made through it change this
        // DataList.
        return _data;
    }

    /// <summary>
    /// 取参
    /// </summary>
    /// <returns></returns>
    public object[] ToParams()
    {
        // Slot i matches _data[i], so the parameters follow insertion order.
        object[] objs = new object[_data.Count];
        for (int i = 0; i != _data.Count; i++)
        {
            DataUnit du = _data[i];
            switch (du.valueType)
            {
                case DataList.ValueType.None:
                    objs[i] = du._intV;

                    break;
                case DataList.ValueType.Int:

                    objs[i] = du._intV;

                    break;
                case DataList.ValueType.Float:

                    // Only the x component is returned, as a float.
                    objs[i] = du._vector3V[0];
                    break;

                case DataList.ValueType.String:

                    objs[i] = du._stringV.Clone() as string;
                    break;
                case DataList.ValueType.Bool:

                    // A Bool is boxed as its 0 or 1 int, not as a bool.
                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.Object:

                    objs[i] = du._objectV;
                    break;
                case DataList.ValueType.Vector3:

                    // Vector3 and Vector2 both return the boxed Vector3Serializer; for Vector2 the
                    // stored z is included.
                    objs[i] = du._vector3V;
                    break;
                case DataList.ValueType.Enum:

                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.Vector2:

                    objs[i] = du._vector3V;
                    break;
                case DataList.ValueType.ToggleVerticalBegin:
                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.ToggleVerticalEnd:
                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.ToggleHorizontalBegin:
                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.ToggleHorizontalEnd:
                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.EnumBit:
                    objs[i] = du._intV;

                    break;
                case DataList.ValueType.UserObject:
                    // A null manager stays null; otherwise each call gets a new Clone.
                    objs[i] = du._userObjectManage == null ? null : du._userObjectManage.Clone();
                    break;
                case DataList.ValueType.UserField:
                    // Field references are passed as their raw index, not resolved through an AI.
                    objs[i] = du._intV;
                    break;
                case DataList.ValueType.BaseField:
                    objs[i] = du._intV;
                    break;
            }
        }

        return objs;
    }
}
