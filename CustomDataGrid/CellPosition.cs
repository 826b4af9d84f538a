using System.Windows.Forms;
using CustomTextBox;
using CustomNumericUpDown;

namespace CustomDataGrid
{
    /// <summary>
    /// Holds a row and column pair; as a struct, assignment copies both fields.
    /// </summary>
    public struct CellPosition
    {
        public int RowNum;
        public int ColomnNum;

        /// <summary>
        /// Stores both arguments unchecked, so negative values are kept as given.
        /// </summary>
        public CellPosition (int row, int col)
        {
            RowNum = row;
            ColomnNum = col;
        }
    }
}
