// Part of the Unity engine stand-in: Instantiate. Clones the whole GameObject hierarchy with every
// component; fields are copied as Unity serializes them (engine components: all their fields; game
// scripts: public and [SerializeField] fields of serializable types), references into the original
// hierarchy are re-pointed to the clone. Awake/OnEnable run once the clone is complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		static readonly object Skip = new object();
		static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				Object copy = (Object)sMemberwiseClone.Invoke(original, null);
				copy.mId = Object.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			World.sSuspend++;
			try
			{
				root = CopyTree(src, map);
				root.name = src.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
					if (p.Key is Component c && !(c is Transform))
						CopyFields(c, (Component)p.Value, map);
				if (parent != null)
					root.transform.SetParent(parent, false);
				if (placed)
				{
					root.transform.position = position;
					root.transform.rotation = rotation;
				}
			}
			finally
			{
				World.sSuspend--;
			}
			World.Refresh(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag;
			g.layer = src.layer;
			g.mActive = src.mActive;
			map[src] = g;
			Transform st = src.mTransform, gt = g.mTransform;
			map[st] = gt;
			gt.mLocalPosition = st.mLocalPosition;
			gt.mLocalRotation = st.mLocalRotation;
			gt.mLocalScale = st.mLocalScale;
			g.mTransform.mSizeDelta = src.mTransform.mSizeDelta;
			foreach (Component c in src.mComponents)
				if (!(c is Transform))
					map[c] = g.AddComponent(c.GetType());
			foreach (Transform child in st.mChildren)
			{
				GameObject cg = CopyTree(child.gameObject, map);
				cg.mTransform.mParent = gt;
				gt.mChildren.Add(cg.mTransform);
			}
			return g;
		}

		internal static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform);
		}

		internal static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		// Unity's rule for a script's field: public or [SerializeField], not static/readonly/[NonSerialized]
		internal static bool Serialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b)
				((Behaviour)dst).mEnabled = b.mEnabled;
			for (Type t = src.GetType(); !IsCore(t); t = t.BaseType)
			{
				bool engine = IsEngine(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || (!engine && !Serialized(f)))
						continue;
					object v = Copy(f.GetValue(src), map, 0, engine);
					if (v != Skip)
						f.SetValue(dst, v);
				}
			}
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth, bool engine)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (v is Object o)
				return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Delegate || depth > 7)
				return Skip;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = Copy(a.GetValue(i), map, depth + 1, engine);
					if (e == Skip)
						return Skip;
					r.SetValue(e, i);
				}
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object c = Copy(e, map, depth + 1, engine);
					if (c == Skip)
						return Skip;
					r.Add(c);
				}
				return r;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false))
			{
				object r = sMemberwiseClone.Invoke(v, null);
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Serialized(f))
						{
							object c = Copy(f.GetValue(v), map, depth + 1, engine);
							if (c != Skip)
								f.SetValue(r, c);
						}
				return r;
			}
			return engine ? v : Skip;
		}
	}
}
