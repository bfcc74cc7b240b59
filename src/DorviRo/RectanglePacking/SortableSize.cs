/*
 * Holds a width, height and id together; the class itself defines no comparison.
 */
using UnityEngine;

namespace DorviRo.RectanglePacking {
    public class SortableSize {
        public int width;
        public int height;
        public int id;

        public SortableSize(int width, int height, int id) {
            this.width = width;
            this.height = height;
            this.id = id;
        }
    }
}
