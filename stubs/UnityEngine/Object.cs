// Stand-in for the Unity engine: Object, the base of every engine object. A destroyed object
// compares equal to null, as in the engine.
namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;

        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original as GameObject) as T;
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj as GameObject ?? (obj as Component)?.gameObject);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o && this == o;

        public override int GetHashCode() => id;
    }
}
