/*
 * Holds one tagged value: _type carries a DataList.ValueType and decides which slot field (_intV,
 * _vector3V, _stringV, _objectV or _userObjectManage) is meaningful. Values come in through the
 * typed constructors, the implicit conversions to DataUnit or the Value setter. They go out
 * through implicit conversions that read a slot directly; of these, only string and UserObject
 * check the tag. Voluation, Unite, InitVoluation and Clone copy or reset just the slot chosen by a
 * type. A user object is kept as a type name plus an XML snapshot and rebuilt on first read, so
 * SerializeUserObject must run before copying if the live object was edited.
 */
using System.Xml.Serialization;
using System;
using UnityEngine;

/// <summary>
/// 常见的数值数据型Int,Float,GameObject,Bool
/// </summary>
[System.Serializable]
public class DataUnit
{
    public int _id;
    /// <summary>
    /// Holds a DataList.ValueType cast to char; the valueType property converts it back and clears
    /// reference slots when the type changes.
    /// </summary>
    public char _type; //Value       Type: DataList.ValueType
    /// <summary>
    /// Value slot for Int, Enum, EnumBit, the Toggle markers and the field kinds; Bool keeps 0 or 1
    /// here. For Float and the vector kinds this slot holds the toggle flag instead.
    /// </summary>
    public int _intV;
    /// <summary>
    /// Float uses only x, Vector2 uses x and y, Vector3 uses all three; for the integer-like kinds
    /// x holds the toggle flag.
    /// </summary>
    public Vector3 _vector3V;
    public string _stringV;    
    public UnityEngine.Object _objectV;
    /// <summary>
    /// Wrapper holding a user object as type name and XML; copies made by Clone carry only that
    /// snapshot.
    /// </summary>
    public UserObjectManage _userObjectManage;
    /// <summary>
    /// Set to true only by the implicit conversions into DataUnit and read through isOperatorNew;
    /// Clone and Voluation do not copy it.
    /// </summary>
    bool _operator;

    public DataUnit()
    { }

    /// <summary>
    /// true becomes 1 and false 0, the same encoding the bool conversion and the Value setter use.
    /// </summary>
    public DataUnit(bool b)
    {
        if (!b)
            _intV = 0;
        else
            _intV = 1;
        _type = (char)DataList.ValueType.Bool;
    }

    /// <summary>
    /// Only x of the vector slot is written; y and z stay 0 from the default struct.
    /// </summary>
    public DataUnit(float f)
    {
        _vector3V[0] = f;
        _type = (char)DataList.ValueType.Float;
    }

    public DataUnit(Vector3 v3)
    {
        _vector3V = v3;
        _type = (char)DataList.ValueType.Vector3;
    }

    public DataUnit(Vector2 v2)
    {
        // z is set to 0 so reading a Vector2 unit as Vector3 gives no leftover depth.
        _vector3V = new Vector3(v2.x, v2.y, 0);
        _type = (char)DataList.ValueType.Vector2;
    }

    public DataUnit(int i)
    {
        _intV = i;
        _type = (char)DataList.ValueType.Int;
    }

    public DataUnit(string str)
    {
        _type = (char)DataList.ValueType.String;
        // string.Copy throws ArgumentNullException on null, so a String unit cannot be built from
        // null here.
        _stringV = string.Copy(str);
    }

    public DataUnit(UserObject userObject)
    {
        _type = (char)DataList.ValueType.UserObject;
        // The argument passes through the implicit conversion to UserObjectManage, which records
        // its type name and serializes it to XML at once.
        _userObjectManage = userObject;
    }

    public DataUnit(UnityEngine.Object o)
    {
        _type = (char)DataList.ValueType.Object;
        _objectV = o;
    }

    public DataUnit(object o)
    {
        Debug.Log(o);
    }

    public DataUnit(DataEnum de)
    {
        // Only the DataEnum's var integer is kept.
        _intV = de.var;
        _type = (char)DataList.ValueType.Enum;
    }

    /// <summary>
    /// Lets callers tell a unit produced by an implicit conversion from one built explicitly.
    /// </summary>
    public bool isOperatorNew { get { return _operator; } }
    /// <summary>
    /// Refreshes the XML snapshot from the live object. Call it before Clone, Voluation or Unite
    /// when the live object has changed, since those copy only the snapshot and drop the live
    /// instance.
    /// </summary>
    public void SerializeUserObject()
    {
        if (_type == (int)DataList.ValueType.UserObject
            && _userObjectManage != null)
        {
            _userObjectManage.SaveSerialize();
        }
    }

    /// <summary>
    /// Base for user-defined payloads; UserObjectManage rebuilds subclasses from XML by their type
    /// name.
    /// </summary>
    public class UserObject
    {
        public UserObject()
        {
        }

        public string SerializeToXML()
        {
            return XmlSerialiazeObject.SerialiazeXML(this);
        }
    }


    /// <summary>
    /// Keeps a user object as the live instance, its XML text and its type name. The live instance
    /// is built lazily from the other two, so only _serialize and _typeName need to be valid to
    /// restore it.
    /// </summary>
    [System.Serializable]
    public class UserObjectManage
    {
        public UserObject _userObject;
        public string _serialize;
        public string _typeName;
        public UserObjectManage()
        {
        }

        /// <summary>
        /// The copy gets the type name and XML but no live object, so its first conversion to
        /// UserObject deserializes a fresh instance. Edits made to the source's live object after
        /// its last SaveSerialize are not carried over.
        /// </summary>
        public UserObjectManage Clone()
        {
            UserObjectManage p = new UserObjectManage();
            p._typeName = _typeName.Clone() as string;
            p._serialize = _serialize;
            p._userObject = null;
            return p;
        }

        /// <summary>
        /// With no live object the existing XML is left as it is.
        /// </summary>
        public void SaveSerialize()
        {
            if (_userObject != null)
            {
                _serialize = _userObject.SerializeToXML();
            }
        }

        /// <summary>
        /// Deserializes on first use and caches the result in _userObject, so later conversions
        /// return the same instance. If the XML yields something that is not a UserObject, the as
        /// cast leaves null and the next call tries again.
        /// </summary>
        public static implicit operator UserObject(UserObjectManage m)
        {
            if (m._userObject == null)
            {
                // _typeName comes from Type.ToString, which is not assembly-qualified, so
                // Type.GetType resolves it only in the calling assembly or the core library.
                Type t = Type.GetType(m._typeName);
                UserObject t1 = XmlSerialiazeObject.DeserializeXML(m._serialize, t) as UserObject;
                m._userObject = t1;
            }
            return m._userObject;
        }

        /// <summary>
        /// Serializes immediately, so the snapshot matches the object at the moment of conversion.
        /// </summary>
        public static implicit operator UserObjectManage(UserObject userObject)
        {
            return new UserObjectManage()
            {
                _typeName = userObject.GetType().ToString(),
                _serialize = userObject.SerializeToXML(),
                _userObject = userObject,
            };
        }
    }

    /// <summary>
    /// 对应DataUnit中不同类型(type)的数值的功能
    /// </summary>
    public static void Voluation(DataUnit dst,DataUnit src,int dstId)
    {
        // Assigning valueType first clears dst's string, object or user-object slot when the type
        // changes. Then only the slot that belongs to src's type is copied, and dst's other slots
        // keep their old contents.
        dst._id = dstId;
        dst.valueType = src.valueType;
        switch (src.valueType)
        {
            case DataList.ValueType.None: dst._intV = src._intV; break;
            case DataList.ValueType.Int: dst._intV = src._intV; break;
            // Float copies only x; y and z of dst stay as they were.
            case DataList.ValueType.Float: dst._vector3V[0] = src._vector3V[0]; break;
            // A String source needs a non-null _stringV, since Clone is called on it.
            case DataList.ValueType.String: dst._stringV = src._stringV.Clone() as string; break;
            case DataList.ValueType.Bool: dst._intV = src._intV; break;
            // The object reference is shared, not duplicated.
            case DataList.ValueType.Object: dst._objectV = src._objectV; break;
            case DataList.ValueType.Vector3:
                dst._vector3V[0] = src._vector3V[0];
                dst._vector3V[1] = src._vector3V[1];
                dst._vector3V[2] = src._vector3V[2];
                break;
            case DataList.ValueType.Enum: dst._intV = src._intV; break;
            case DataList.ValueType.Vector2:
                dst._vector3V[0] = src._vector3V[0];
                dst._vector3V[1] = src._vector3V[1];
                dst._vector3V[2] = src._vector3V[2];
                break;
            case DataList.ValueType.ToggleVerticalBegin: dst._intV = src._intV; break;
            case DataList.ValueType.ToggleVerticalEnd: dst._intV = src._intV; break;
            case DataList.ValueType.ToggleHorizontalBegin: dst._intV = src._intV; break;
            case DataList.ValueType.ToggleHorizontalEnd: dst._intV = src._intV; break;
            case DataList.ValueType.EnumBit: dst._intV = src._intV; break;
            // A null wrapper stays null; otherwise the clone carries only the XML snapshot, not
            // the live object.
            case DataList.ValueType.UserObject: dst._userObjectManage = src._userObjectManage == null ? null : src._userObjectManage.Clone(); break;
            case DataList.ValueType.UserField: dst._intV = src._intV; break;
            case DataList.ValueType.BaseField: dst._intV = src._intV; break;
        }
    }
    /// <summary>
    /// 根据srcInfo的类型,将srcValue赋给dst
    /// </summary>
    public static DataUnit Unite(DataUnit srcInfo, DataUnit srcValue, int dstId, DataUnit dst)
    {
        // A null dst gets a new unit, which is why the result is returned.
        if(dst == null)
            dst = new DataUnit();
        dst._id = dstId;
        // The type comes from srcInfo, but the slot copied is chosen by srcValue's type. For
        // example, srcInfo of Enum and srcValue of Int 5 give an Enum unit with _intV 5; a Float
        // srcValue would copy only vector x and leave _intV as it was.
        dst.valueType = srcInfo.valueType;
        switch (srcValue.valueType)
        {
            case DataList.ValueType.None: dst._intV = srcValue._intV; break;
            case DataList.ValueType.Int: dst._intV = srcValue._intV; break;
            case DataList.ValueType.Float: dst._vector3V[0] = srcValue._vector3V[0]; break;
            case DataList.ValueType.String: dst._stringV = srcValue._stringV.Clone() as string; break;
            case DataList.ValueType.Bool: dst._intV = srcValue._intV; break;
            case DataList.ValueType.Object: dst._objectV = srcValue._objectV; break;
            case DataList.ValueType.Vector3:
                dst._vector3V[0] = srcValue._vector3V[0];
                dst._vector3V[1] = srcValue._vector3V[1];
                dst._vector3V[2] = srcValue._vector3V[2];
                break;
            case DataList.ValueType.Enum:
                dst._intV = srcValue._intV;
                break;
            case DataList.ValueType.Vector2:
                dst._vector3V[0] = srcValue._vector3V[0];
                dst._vector3V[1] = srcValue._vector3V[1];
                dst._vector3V[2] = srcValue._vector3V[2];
                break;
            case DataList.ValueType.ToggleVerticalBegin: dst._intV = srcValue._intV; break;
            case DataList.ValueType.ToggleVerticalEnd: dst._intV = srcValue._intV; break;
            case DataList.ValueType.ToggleHorizontalBegin: dst._intV = srcValue._intV; break;
            case DataList.ValueType.ToggleHorizontalEnd: dst._intV = srcValue._intV; break;
            case DataList.ValueType.EnumBit: dst._intV = srcValue._intV; break;
            case DataList.ValueType.UserObject: dst._userObjectManage = srcValue._userObjectManage == null ? null : srcValue._userObjectManage.Clone(); break;
            case DataList.ValueType.UserField: dst._intV = srcValue._intV; break;
            case DataList.ValueType.BaseField: dst._intV = srcValue._intV; break;
        }

        return dst;
    }

    /// <summary>
    /// Resets only the slot for newType and leaves the other slots alone; None has no case, so for
    /// it only the type changes.
    /// </summary>
    public static void InitVoluation(DataUnit du, DataList.ValueType newType)
    {
        du.valueType = newType;
        switch (newType)
        {
            case DataList.ValueType.Bool: du._intV = 0; break;
            case DataList.ValueType.Float: du._vector3V[0] = 0; break;
            case DataList.ValueType.Int: du._intV = 0; break;
            case DataList.ValueType.Object: du._objectV = null; break;
            case DataList.ValueType.String: du._stringV = string.Empty; break;
            case DataList.ValueType.Enum: du._intV = 0; break;
            case DataList.ValueType.Vector3:
                du._vector3V[0] = 0;
                du._vector3V[1] = 0;
                du._vector3V[2] = 0;
                break;
            case DataList.ValueType.Vector2:
                du._vector3V[0] = 0;
                du._vector3V[1] = 0;
                du._vector3V[2] = 0;
                break;
            case DataList.ValueType.ToggleVerticalBegin: du._intV = 0; break;
            case DataList.ValueType.ToggleVerticalEnd: du._intV = 0; break;
            case DataList.ValueType.ToggleHorizontalBegin: du._intV = 0; break;
            case DataList.ValueType.ToggleHorizontalEnd: du._intV = 0; break;
            case DataList.ValueType.EnumBit: du._intV = 0; break;
            case DataList.ValueType.UserObject: du._userObjectManage = null; break;
            case DataList.ValueType.UserField: du._intV = 0; break;
            case DataList.ValueType.BaseField: du._intV = 0; break;
        }
    }

    public DataList.ValueType valueType
    {
        get { return (DataList.ValueType)_type; }
        set
        {
            // Slots are touched only on a real change: switching to String writes a fixed literal
            // into _stringV, and switching to Object or UserObject nulls that reference. Every
            // other kind keeps whatever its slot already holds.
            if (_type != (int)value)
            {
                switch (value)
                {
                    case DataList.ValueType.String: _stringV = string.Format("lolo!!!!"); break;
                    case DataList.ValueType.Object: _objectV = null; break;
                    case DataList.ValueType.UserObject: _userObjectManage = null; break;
                }
            }
            _type = (char)value;
        }
    }

    /// <summary>
    /// The flag lives in the slot the current type does not use for its value: vector x for the
    /// integer kinds, _intV for all others. So an Int unit holding 7 keeps its flag in x and leaves
    /// the 7 intact, while a Float unit holding 2.5 keeps its flag in _intV.
    /// </summary>
    public bool toggle
    {
        get
        {
            switch (((DataList.ValueType)_type))
            {
                case DataList.ValueType.Int:
                case DataList.ValueType.Bool:
                case DataList.ValueType.EnumBit:
                case DataList.ValueType.UserField:
                case DataList.ValueType.BaseField:
                case DataList.ValueType.Enum:
                    return _vector3V.x != 0;
                default:
                    return _intV != 0;
            }
        }
        set
        {
            switch (((DataList.ValueType)_type))
            {
                case DataList.ValueType.Int:
                case DataList.ValueType.Bool:
                case DataList.ValueType.EnumBit:
                case DataList.ValueType.UserField:
                case DataList.ValueType.BaseField:
                case DataList.ValueType.Enum:
                    if (value)
                        _vector3V.x = 1.0f;
                    else
                        _vector3V.x = 0.0f; 
                    break;
                default: if (value)
                        _intV = 1;
                    else
                        _intV = 0;
                    break;
            }
        }
    }

    /// <summary>
    /// Reads one component as a flag, with nonzero meaning true; an index outside 0 to 2 gives
    /// false.
    /// </summary>
    public bool VectorBool(int index)
    {
        if (index == 0)
        {
            if (_vector3V.x != 0)
                return true;
            else
                return false;
        }
        if (index == 1)
        {
            if (_vector3V.y != 0)
                return true;
            else
                return false;
        }
        if (index == 2)
        {
            if (_vector3V.z != 0)
                return true;
            else
                return false;
        }
        return false;
    }

    /// <summary>
    /// Writes 1 or 0 into one component; an index outside 0 to 2 changes nothing.
    /// </summary>
    public void SetVectorBool(int index, bool b)
    {
        if (index == 0)
        {
            if (b == true)
                _vector3V.x = 1;
            else
                _vector3V.x = 0;
        }
        if (index == 1)
        {
            if (b == true)
                _vector3V.y = 1;
            else
                _vector3V.y = 0;
        }
        if (index == 2)
        {
            if (b == true)
                _vector3V.z = 1;
            else
                _vector3V.z = 0;
        }
    }

    /// <summary>
    /// Copies through Voluation with the same id. A user object comes across as its snapshot only,
    /// and _operator stays false.
    /// </summary>
    public DataUnit Clone()
    {
        DataUnit du = new DataUnit();
        Voluation(du, this, _id);
        return du;
    }

    public object Value
    {
        set
        {
            // null clears only an Object or UserObject slot and keeps the type; for the other
            // types it does nothing.
            if (value == null)
            {
                switch (valueType)
                {
                    case DataList.ValueType.Object: _objectV = null; break;
                    case DataList.ValueType.UserObject: _userObjectManage = null; break;
                }
                return;
            }

            // The branch is chosen by the value's TypeCode. Codes not listed here, such as Int64,
            // Byte or Decimal, fall through with no change.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Int16:
                case TypeCode.Int32:
                    // An Enum unit stays Enum when given an integer, so assigning 3 only sets
                    // _intV to 3; any other type becomes Int.
                    if (valueType != DataList.ValueType.Enum)
                        valueType = DataList.ValueType.Int;
                    _intV = Convert.ToInt32(value);

                    break;
                case TypeCode.Single:
                // A double is narrowed to float by Convert.ToSingle.
                case TypeCode.Double:
                    valueType = DataList.ValueType.Float;
                    _vector3V[0] = Convert.ToSingle(value);

                    break;
                case TypeCode.String:
                    valueType = DataList.ValueType.String;
                    _stringV = ((string)value).Clone() as string;

                    break;
                case TypeCode.Boolean:
                    valueType = DataList.ValueType.Bool;
                    if ((bool)value)
                        _intV = 1;
                    else
                        _intV = 0;
                    
                    break;
                // Structs and class instances report TypeCode.Object, so the runtime type is
                // tested in this branch.
                case TypeCode.Object:
                    if (value is UnityEngine.GameObject)
                    {
                        valueType = DataList.ValueType.Object;
                        _objectV = value as UnityEngine.Object; 
                    }
                    else if (value is UnityEngine.Transform)
                    {
                        valueType = DataList.ValueType.Object;
                        _objectV = value as UnityEngine.Object; 
                    }
                    else if (value is DataUnit.UserObject)
                    {
                        valueType = DataList.ValueType.UserObject;
                        // The cast to UserObjectManage serializes the object and Clone drops the
                        // live reference, so the unit holds a snapshot; later edits to the passed
                        // object are not seen.
                        _userObjectManage = ((UserObjectManage)(DataUnit.UserObject)value).Clone();
                    }
                    else if (value is UnityEngine.Vector3)
                    {
                        valueType = DataList.ValueType.Vector3;
                        Vector3 v = (UnityEngine.Vector3)value;
                        _vector3V[0] = v[0];
                        _vector3V[1] = v[1];
                        _vector3V[2] = v[2];
                    }
                    else if (value is UnityEngine.Vector2)
                    {
                        // Only x and y are written; z keeps its previous value.
                        valueType = DataList.ValueType.Vector2;
                        _vector3V[0] = ((UnityEngine.Vector2)value).x;
                        _vector3V[1] = ((UnityEngine.Vector2)value).y;
                    }
                    else if (value is DataEnum)
                    {
                        valueType = DataList.ValueType.Enum;
                        _intV = ((DataEnum)value).var;
                    }
                    else
                    {
                        DataUnit dd = new DataUnit(value);
                        DataUnit.Voluation(this, dd, _id);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reads _intV whatever the type, so a Float or vector unit converts by its toggle flag, not
    /// its value.
    /// </summary>
    public static implicit operator bool(DataUnit d) { if (d._intV == 0) return false; return true; }
    /// <summary>
    /// Reads x for every type; for an integer-like unit that is the toggle flag.
    /// </summary>
    public static implicit operator float(DataUnit d) { return d._vector3V[0]; }
    public static implicit operator UnityEngine.Vector3(DataUnit d) { return d._vector3V; }
    /// <summary>
    /// Uses Unity's Vector3-to-Vector2 conversion, which drops z.
    /// </summary>
    public static implicit operator UnityEngine.Vector2(DataUnit d) { return d._vector3V; }
    public static implicit operator int(DataUnit d) { return d._intV; }
    /// <summary>
    /// Only a String unit yields its text; every other type gives an empty string.
    /// </summary>
    public static implicit operator string(DataUnit d) { if (d._type == (int)DataList.ValueType.String) return d._stringV; else return string.Empty; }
    public static implicit operator UnityEngine.Object(DataUnit d) { return d._objectV; }
    /// <summary>
    /// Accepts a stored GameObject, or a Transform from which its gameObject is taken; any other
    /// kind of Object gives null.
    /// </summary>
    public static implicit operator UnityEngine.GameObject(DataUnit d)
    {
        if (
            d.Equals(null) || 
            d._objectV == null)
            return null;
        if (d._objectV is GameObject)
            return d._objectV as GameObject;
        if (d._objectV is Transform)
        {
            Transform t = d._objectV as Transform;
            return t.gameObject;
        }
            
        return null;
    }
    /// <summary>
    /// Mirror of the GameObject conversion: a stored GameObject yields its transform.
    /// </summary>
    public static implicit operator UnityEngine.Transform(DataUnit d)
    {
        if (d._objectV == null)
            return null;
        if (d._objectV is UnityEngine.Transform)
            return d._objectV as Transform;
        if (d._objectV is GameObject)
        {
            GameObject go = d._objectV as GameObject;
            return go.transform;
        }
        return null; 
    }
    public static implicit operator DataEnum(DataUnit d) { DataEnum a;a.var = d._intV;return a; }
    /// <summary>
    /// Returns null unless the type is UserObject; otherwise the wrapper's conversion deserializes
    /// and caches the live object on first read.
    /// </summary>
    public static implicit operator UserObject(DataUnit d)
    {
        if (d._type == (int)DataList.ValueType.UserObject)
            return d._userObjectManage == null ? null : (DataUnit.UserObject)d._userObjectManage;
        return null;
    }
    /// <summary>
    /// Conversions into DataUnit go through the matching constructor and set _operator, so
    /// isOperatorNew reports true.
    /// </summary>
    public static implicit operator DataUnit(bool b) { return new DataUnit(b) { _operator = true }; }
    public static implicit operator DataUnit(float f) { return new DataUnit(f) { _operator = true }; }
    public static implicit operator DataUnit(Vector3 v) { return new DataUnit(v) { _operator = true }; }
    public static implicit operator DataUnit(Vector2 v) { return new DataUnit(v) { _operator = true }; }
    public static implicit operator DataUnit(int d) { return new DataUnit(d) { _operator = true }; }
    public static implicit operator DataUnit(string s) { return new DataUnit(s) { _operator = true }; }
    public static implicit operator DataUnit(UnityEngine.Object o) { return new DataUnit(o) { _operator = true }; }
    public static implicit operator DataUnit(DataEnum o) { return new DataUnit(o) { _operator = true }; }
    public static implicit operator DataUnit(DataUnit.UserObject o) { return new DataUnit(o) { _operator = true }; }
}
