/*
 * Adds Pop to lists, removing and returning the last element; an empty list throws because the
 * index becomes -1.
 */
using System.Collections.Generic;

namespace DorviRo.RectanglePacking {
    static internal class ListExtension {
        public static T Pop<T>(this List<T> list) {
            int index = list.Count - 1;
            T result = list[index];
            list.RemoveAt(index);
            return result;
        }
    }
}
