// Stand-in for the engine's serialisation (UnityEngine), as AddComponent and Instantiate use it:
// the public or [SerializeField] fields of a component, not [NonSerialized], copied value by
// value, with references to objects inside the copied hierarchy pointed at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	internal static class Serialization
	{
		static readonly object Skip = new object();

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				object value = Copy(f.GetValue(from), f.FieldType, map);
				if (!ReferenceEquals(value, Skip)) f.SetValue(to, value);
			}
		}

		/// <summary>Gives each serialized array or List field left null an empty one, as the engine does for a new component.</summary>
		internal static void FillEmpty(Component component)
		{
			foreach (FieldInfo f in Fields(component.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(component) != null || !Serializable(t)) continue;
				if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(component, Activator.CreateInstance(t));
			}
		}

		static object Copy(object value, Type declared, Dictionary<object, object> map)
		{
			if (!Serializable(declared)) return Skip;
			if (value == null) return null;
			Object obj = value as Object;
			if (!ReferenceEquals(obj, null))
			{
				object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
			Array array = value as Array;
			if (array != null)
			{
				Type element = type.GetElementType();
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), element, map), i);
				return copy;
			}
			if (IsList(type))
			{
				Type element = type.GetGenericArguments()[0];
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(Copy(item, element, map));
				return copy;
			}
			object fresh = type.IsValueType ? value : Activator.CreateInstance(type, true);
			CopyFields(value, fresh, map);
			return fresh;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Serializable(Type t)
		{
			// Delegate fields count as serializable and are copied by reference, so listeners that
			// a UnityEvent got through AddListener go along to an Instantiate copy. The engine
			// serializes no delegates and leaves such runtime listeners out of the copy.
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (IsList(t)) return Serializable(t.GetGenericArguments()[0]);
			bool system = t.Namespace != null && t.Namespace.StartsWith("System");
			return !system && t.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
