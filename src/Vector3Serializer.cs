/*
 * Holds a vector as three public floats so it can be serialized. It converts implicitly to and
 * from Unity's Vector3, converts to Vector2, and lets callers read or write a component by index.
 */
using System.Xml.Serialization;
using System;
using UnityEngine;

[Serializable]
public struct Vector3Serializer
{
    public float x;
    public float y;
    public float z;

    public Vector3Serializer( Vector3 v3 )
    {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }

    public Vector3Serializer( Vector2 v2 )
    {
        x = v2.x;
        y = v2.y;
        // A Vector2 source sets z to 0, so V3 then gives (x, y, 0).
        z = 0;
    }

    public void Fill(Vector3 v3)
    {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }
    /// <summary>
    /// 按索引读写分量（0=x，1=y，2=z）
    /// </summary>
    /// <param name="index">分量索引</param>
    /// <returns>对应分量的值，索引无效时为0</returns>
    public float this[int index]
    {
        get
        {
            if (index == 0)
            {
                return this.x;
            }
            else if (index == 1)
            {
                return this.y;
            }
            else if (index == 2)
            {
                return this.z;
            }
            else
                return 0;
        }
        set
        {
            // Indexes outside 0 to 2 are ignored on write, as reads of them return 0.
            if (index == 0)
            {
                x = value;
            }
            else if (index == 1)
            {
                y = value;
            }
            else if (index == 2)
            {
                z = value;
            }

        }
    }

    public Vector3 V2
    {
        get
        {
            // Widens a Vector2 of x and y, so z is always 0 whatever is stored: (1, 2, 3) gives
            // (1, 2, 0).
            return (Vector3)(new Vector2(x, y));
        }
    }

    public Vector3 V3
    {
        get
        {
            return new Vector3( x, y, z );
        }
    }

    public static implicit operator Vector3Serializer( Vector3 v )
    {
        return new Vector3Serializer( v );
    }

    public static implicit operator Vector3( Vector3Serializer d )
    {
        return new Vector3( d.x, d.y, d.z );
    }

    public static implicit operator Vector2(Vector3Serializer d)
    {
        // Drops z.
        return new Vector2(d.x, d.y);
    }
}
