using System.Collections.Generic;

namespace DorviRo.RectanglePacking {
    /// <summary>
    /// Packs rectangles into a fixed area without overlap, tallest first. Each placed rectangle takes the
    /// smallest free area it fits in (with padding to its right and below), and what is left of that area
    /// is split into the strip beside it and the strip below it. The area is grown by the padding, so
    /// a rectangle may still reach its right and bottom edges.
    /// </summary>
    public class RectanglePacker {
        private int padding;
        private List<SortableSize> toInsert = new List<SortableSize>();
        private List<IntegerRectangle> placed = new List<IntegerRectangle>();
        private List<IntegerRectangle> freeAreas = new List<IntegerRectangle>();

        public RectanglePacker(int width, int height, int padding = 0) {
            this.padding = padding;
            freeAreas.Add(new IntegerRectangle(0, 0, width + padding, height + padding));
        }

        public void InsertRectangle(int width, int height, int id) {
            toInsert.Add(new SortableSize(width, height, id));
        }

        /// <summary>
        /// Places every rectangle inserted so far and returns how many are placed in all; those that do
        /// not fit are dropped.
        /// </summary>
        public int PackRectangles() {
            toInsert.Sort((SortableSize a, SortableSize b) => a.height != b.height ? a.height - b.height : a.width - b.width);
            while (toInsert.Count > 0) {
                SortableSize size = toInsert.Pop();
                IntegerRectangle area = null;
                foreach (IntegerRectangle free in freeAreas) {
                    if (free.width >= size.width + padding && free.height >= size.height + padding && (area == null || free.width * free.height < area.width * area.height)) {
                        area = free;
                    }
                }
                if (area == null) {
                    continue;
                }
                IntegerRectangle rectangle = new IntegerRectangle(area.x, area.y, size.width, size.height);
                rectangle.id = size.id;
                placed.Add(rectangle);
                Split(area, rectangle);
            }
            return placed.Count;
        }

        public IntegerRectangle GetRectangle(int index) {
            return placed[index];
        }

        /// <summary>
        /// Replaces the free area with what is left of it once used (grown by the padding) takes its corner.
        /// </summary>
        private void Split(IntegerRectangle free, IntegerRectangle used) {
            int usedRight = used.right + padding;
            int usedBottom = System.Math.Min(used.bottom + padding, free.bottom);
            freeAreas.Remove(free);
            if (free.right > usedRight) {
                freeAreas.Add(new IntegerRectangle(usedRight, free.y, free.right - usedRight, usedBottom - free.y));
            }
            if (free.bottom > usedBottom) {
                freeAreas.Add(new IntegerRectangle(free.x, usedBottom, free.width, free.bottom - usedBottom));
            }
        }
    }
}
