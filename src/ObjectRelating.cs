/// <summary>
/// Holds an override value beside an original. Relating returns the override when it is non-null
/// and otherwise the original passed to Create, so setting it to null brings the original back. The
/// implicit conversion returns the override field directly, even when it is null.
/// </summary>
public class ObjectRelating<T>
{
    T _t;
    T _org;
    public static ObjectRelating<T> Create(T t)
    {
        ObjectRelating<T> sr = new ObjectRelating<T>();
        sr._org = t;
        sr._t = t;
        return sr;
    }
    public T Relating
    {
        get
        {
            if(_t != null)
            {
                return _t;
            }
            return _org;
        }
        set
        {
            _t = value;
        }
    }
    public static implicit operator T(ObjectRelating<T> r)
    {
        return r._t;
    }
}
