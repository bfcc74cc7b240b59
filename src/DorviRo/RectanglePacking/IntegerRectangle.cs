/*
 * Integer rectangle with an id, whose right and bottom edges are computed from position and size
 * in the constructor.
 */
using UnityEngine;

namespace DorviRo.RectanglePacking {
    public class IntegerRectangle {
        public int x;
        public int y;
        public int width;
        public int height;
        public int right;
        public int bottom;
        public int id;

        public IntegerRectangle(int x = 0, int y = 0, int width = 0, int height = 0) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;

            // The edges are set only here and do not follow later field changes; for example, x 2
            // and width 5 give right 7.
            this.right = x+width;
            this.bottom = y+height;
        }
    }
}
