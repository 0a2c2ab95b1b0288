// Stand-in for the script runtime of the scripts converted from UnityScript (UnityScript.Lang.Array):
// no registry serves it. Only the members that the converted scripts call.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public int length => items.Count;

        public void Push(object value) => items.Add(value);

        /// <summary>Takes the first one out.</summary>
        public object Shift()
        {
            object first = items[0];
            items.RemoveAt(0);
            return first;
        }

        /// <summary>Ascending.</summary>
        public void Sort() => items.Sort();

        public void Clear() => items.Clear();
    }
}
