// Stand-in for Unity's Object.Instantiate: clones a whole hierarchy with its components' serialized
// fields; references into the original hierarchy point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Clone(Object original, Transform parent)
		{
			var sourceGo = Object.GameObjectOf(original);
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(sourceGo, map);
			clone.name = sourceGo.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			foreach (var pair in map.Where(p => p.Key is Transform).ToList())
			{
				var t = (Transform)pair.Value;
				var src = (Transform)pair.Key;
				t.localPosition = src.localPosition;
				t.localScale = src.localScale;
				t.localEulerAngles = src.localEulerAngles;
			}
			// With no parent, Unity gives the clone the original's world position and rotation;
			// this stub takes the world position but keeps the root's local rotation.
			if (parent != null)
				clone.transform.SetParent(parent, false);
			else
				clone.transform.localPosition = sourceGo.transform.position;
			if (clone.Live)
				EngineHost.ActivateTree(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var c in source.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			for (var t = source.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && !(source is Behaviour && f.DeclaringType == typeof(Behaviour))))
						continue;
					var value = CopyValue(f.GetValue(source), map);
					if (value != Skip)
						f.SetValue(target, value);
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
				return value;
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					var item = CopyValue(array.GetValue(i), map);
					copy.SetValue(item == Skip ? array.GetValue(i) : item, i);
				}
				return copy;
			}
			var type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value)
				{
					var copy = CopyValue(item, map);
					list.Add(copy == Skip ? item : copy);
				}
				return list;
			}
			if (type.IsValueType)
				return value;
			if (type.IsSerializable && !(value is Delegate))
			{
				var copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return Skip;
		}
	}
}
