/*
 * Static helpers that grow, shrink and copy arrays by building new arrays and handing them back
 * through ref, plus a struct that wraps one int.
 */
using System;

public class DataArray
{
    /// <summary>
    /// Array.Resize allocates a longer array and copies the elements into it, then the new item
    /// goes in the last slot. Any other reference to the old array still sees the old length.
    /// </summary>
    public static void Add<T>(ref T[] array, T newUnit)
    {
        Array.Resize<T>(ref array, array.Length + 1);
        array[array.Length - 1] = newUnit;
    }

    /// <summary>
    /// Copies the elements and slips the new item in before position index. For [a,b,c] with index
    /// 1 the result is [a,x,b,c]. Any index at or past Length appends the item at the end.
    /// </summary>
    public static void Insert<T>(ref T[] array, int index, T newUnit)
    {
        T[] newArray = new T[array.Length + 1];
        int newIndex = 0;
        for (int i = 0; i != array.Length; ++i)
        {
            if (index == i)
            {
                newArray[newIndex++] = newUnit;
            }
            newArray[newIndex++] = array[i];
        }
        if (index >= array.Length)
        {
            newArray[newIndex] = newUnit;
        }
        array = newArray;
    }

    /// <summary>
    /// index must lie in 0..Length-1. The new array is one slot shorter, so if no element is
    /// skipped, the last copy writes past its end and throws.
    /// </summary>
    public static void RemoveAt<T>(ref T[] array, int index)
    {
        T[] newArray = new T[array.Length - 1];
        int newIndex = 0;
        for (int i = 0; i != array.Length; ++i)
        {
            if (i != index)
            {
                newArray[newIndex++] = array[i];
            }
        }
        array = newArray;
    }

    /// <summary>
    /// Element-by-element shallow copy, so reference-type items are shared with the source.
    /// </summary>
    public static T[] Clone<T>(T[] array)
    {
        T[] other = new T[array.Length];
        for (int i = 0; i != array.Length; ++i)
        {
            other[i] = array[i];
        }
        return other;
    }

    public static bool Exists<T>(T[] array, Predicate<T> match)
    {
        return Array.Exists<T>(array, match);
    }

    public static T Find<T>(T[] array, Predicate<T> match)
    {
        return Array.Find<T>(array, match);
    }
}

public struct DataEnum
{
    public int var;

    public DataEnum(int i)
    {
        var = i;
    }
    public DataEnum(DataEnum de)
    {
        var = de.var;
    }
}
