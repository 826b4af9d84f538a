/*
 * Holds one row being dragged: the rectangle it started in, the rectangle where it is drawn now,
 * the cursor location at the start, and the row's bitmap. Only CurrentRegion can change after
 * construction, so moving the drawing never alters the starting place or the image.
 */
using System.Drawing;

namespace CustomDataGrid
{
    /// <summary>
    /// The image of a row that is dragged by its header, and where it is drawn.
    /// </summary>
    public class DraggedDataGridRow
    {
        private Rectangle initialRegion;
        private Rectangle currentRegion;
        private Point cursorLocation;
        private Bitmap rowImage;

        public DraggedDataGridRow(int row, Rectangle initialRegion, Point cursorLocation, Bitmap rowImage)
        {
            this.initialRegion = initialRegion;
            // The drawn region starts exactly where the row was.
            this.currentRegion = initialRegion;
            this.cursorLocation = cursorLocation;
            this.rowImage = rowImage;
        }

        public Rectangle InitialRegion
        {
            get { return initialRegion; }
        }

        public Rectangle CurrentRegion
        {
            get { return currentRegion; }
            set { currentRegion = value; }
        }

        public Point CursorLocation
        {
            get { return cursorLocation; }
        }

        public Bitmap RowImage
        {
            get { return rowImage; }
        }
    }
}
