/*
 * Converts objects to and from text in two formats: XML through XmlSerializer, and BinaryFormatter
 * bytes wrapped in Base64. The XML pair returns object, so callers cast the result. The binary
 * pair needs types the formatter can serialize, and it turns any failure into an Exception whose
 * message is prefixed to the original one.
 */
using UnityEngine;
using System;

using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
public class XmlSerialiazeObject
{
    /// <summary>
    /// 序列化对象到XML字符串
    /// </summary>
    /// <param name="obj">需要序列化的对象</param>
    /// <returns></returns>
    public static string SerialiazeXML(object obj)
    {
        // The serializer is built from the runtime type, so a derived object is written with its
        // own members; a null obj throws here.
        XmlSerializer xmlSerializer = new XmlSerializer(obj.GetType());
        MemoryStream mStream = new MemoryStream();
        XmlTextWriter xmlWriter = new XmlTextWriter(mStream, Encoding.UTF8);
        //设置XML格式，使用缩进
        xmlWriter.Formatting = Formatting.Indented;
        //序列化对象
        xmlSerializer.Serialize(xmlWriter, obj);
        // Writing left the position at the end, so without this rewind the read would return an
        // empty string.
        mStream.Seek(0, SeekOrigin.Begin);
        StreamReader streamReader = new StreamReader(mStream);
        string xmlStr = streamReader.ReadToEnd();
        //关闭XmlTextWriter对象
        xmlWriter.Close();
        //关闭MemoryStream对象
        mStream.Close();
        return xmlStr;
    }
    /// <summary>
    /// 将XML文档反序列化为对象
    /// </summary>
    /// <param name="xml">XML字符串</param>
    /// <param name="type">反序列化的对象类型</param>
    /// <returns></returns>
    public static object DeserializeXML(string xml, System.Type type)
    {
        //实例化XmlSerializer对象，并传入对象类型    
        XmlSerializer xmlSerializer = new XmlSerializer(type);
        //实例化StringReader对象，用于XmlSerializer对象反序列化的参数
        StringReader stringReader = new StringReader(xml);
        XmlReaderSettings settings = new XmlReaderSettings();
        // A null XmlResolver stops the reader from resolving external DTDs or entities referenced
        // in the XML.
        settings.XmlResolver = null;
        //调用XmlSerializer的反序列化方法，将对象返回object类型（因此返回前需要强制转换）
        object obj = xmlSerializer.Deserialize(XmlReader.Create(stringReader, settings));
        return obj;
    }


    /// <summary>
    /// 序列化对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static string Serialize<T>(T obj)
    {
        try
        {

            IFormatter Iformater = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            Iformater.Serialize(stream, obj);
            // Writing leaves the position at the end; without the reset, Read would copy nothing
            // and the array would stay all zeros.
            stream.Position = 0;
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            stream.Flush();
            stream.Close();
            return Convert.ToBase64String(bytes);
        }
        catch (Exception ex)
        {
            // Only the message is kept; the original exception is not attached as an inner
            // exception.
            throw new Exception("序列化失败,原因:" + ex.Message);
        }
    }
    /// <summary>
    /// 反序列化对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <param name="str"></param>
    /// <returns></returns>
    public static T Desrialize<T>(T obj, string str)
    {

        try
        {
            // The incoming obj value is discarded. The parameter only lets the compiler infer T,
            // and the result comes back as the return value.
            obj = default(T);
            IFormatter Iformater = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();


            byte[] bytes = Convert.FromBase64String(str);


            MemoryStream stream = new MemoryStream(bytes);


            // If the stored type does not match T, the cast throws, and the catch below wraps that
            // exception.
            obj = (T)Iformater.Deserialize(stream);
            stream.Flush();
            stream.Close();
        }
        catch (Exception ex)
        {
            throw new Exception("反序列化失败,原因:" + ex.Message);
        }
        return obj;
    }
}
