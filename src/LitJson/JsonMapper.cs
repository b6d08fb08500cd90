/*
 * Delegates for custom JSON import and export, plus PropertyMetadata holding a member's reflection
 * info, field flag and type.
 */
using System;
using System.Reflection;

namespace LitJson
{
	internal delegate object ImporterFunc (object input);
	public delegate TValue ImporterFunc<TJson,TValue> (TJson input);

	public delegate void ExporterFunc<T> (T obj,JsonWriter writer);
	internal delegate void ExporterFunc (object obj,JsonWriter writer);

	internal struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool IsField;
		public Type Type;
	}
}
