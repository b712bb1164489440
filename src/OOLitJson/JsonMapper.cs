/*
 * Declares the mapper's shared types: a Condition enum, typed and untyped exporter and importer
 * delegates, a wrapper factory, and PropertyMetadata, which records a reflected member, its Type
 * and whether it is a field.
 */
using System;
using System.Reflection;

namespace OOLitJson
{
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
	internal delegate void ExporterFunc (object obj, JsonWriter writer);

	public delegate TValue ImporterFunc<TJson,TValue>(TJson input);
	internal delegate object ImporterFunc (object input);

	public delegate IJsonWrapper WrapperFactory ();

	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}
