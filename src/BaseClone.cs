/*
 * Deep-copies the instance by binary-serializing it into a memory stream and deserializing it as
 * T, so every field's type must be serializable.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

[Serializable]
class BaseClone<T>
{
    //克隆方法
    public virtual T Clone()
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Serialize(memoryStream, this);
        // Serialize leaves the stream at its end; rewinding lets Deserialize read from the start.
        memoryStream.Position = 0;
        return (T)binaryFormatter.Deserialize(memoryStream);
    }
}
