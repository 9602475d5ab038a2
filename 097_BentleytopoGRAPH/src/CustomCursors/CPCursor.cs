/*
 * Chooses a cursor bitmap for an editing operation and a color, turns it into a Windows Forms
 * Cursor, and works out a rectangle centred on a point whose half-sizes come from that bitmap.
 * GetCursor writes Bitmap, Type and Operation, and Bitmap feeds Size, which both area methods
 * read. So the area follows whichever image the last GetCursor call chose. Hide, Show and the two
 * Position overloads act on the static system cursor and record visibility in Hidden.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SysaNix;
using TortaTix.Point;
using Bentley.topoGRAPH.Resources.Cursors;

namespace Bentley.topoGRAPH.CustomCursors
{
    /// <summary>
    /// Holds the current cursor image and its classification. The constructor calls GetCursor once,
    /// so Bitmap and Type are set before any area calculation.
    /// </summary>
    public class CPCursor
    {
        #region Properties

        /// <summary>
        /// Тип курсора
        /// </summary>
        public CursorType Type { get; set; }
        /// <summary>
        /// Цвет курсора
        /// </summary>
        public CursorColor Color { get; set; }
        /// <summary>
        /// Оператор
        /// </summary>
        public CursorOperation Operation { get; set; }
        /// <summary>
        /// Картинка
        /// </summary>
        public Bitmap Bitmap { get; set; }
        /// <summary>
        /// Размер картинки       
        /// </summary>
        public Size Size
        {
            // Falls back to the size of the standard arrow cursor when no bitmap was chosen, so
            // the area methods still get a nonzero extent.
            get
            {
                if (Bitmap != null) return Bitmap.Size;
                else return Cursors.Default.Size;
            }            
        }
        /// <summary>
        /// Курсор активный
        /// </summary>
        public Cursor CurrentCursor { get; set; }
        /// <summary>
        /// Set only by the constructor, Hide and Show; nothing here reads the real cursor state
        /// back into it.
        /// </summary>
        public bool Hidden { get; set; }
        /// <summary>
        /// Коэфициент перевода пикселей в метры
        /// </summary>
        public double FactorPixelMeter { get; set; }
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// A new instance starts visible and with the default-operation, default-color image
        /// loaded.
        /// </summary>
        public CPCursor()
        {
            Hidden = false;
            // Only the side effects on Bitmap, Type and Operation are kept; the returned Cursor is
            // not assigned to CurrentCursor.
            GetCursor(CursorOperation.Default, CursorColor.Default);

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Рассчет области курсора в метрах
        /// </summary>
        /// <param name="point"> Точка</param>
        /// <param name="cursorArea"> Область курсора</param>
        public SysaNix.CPStatus GetCursorWorldArea(CPPoint3D point, out SysaNix.CPGlobalStructs.CPCursorArea cursorArea)
        {
            // Forces the scale to one on every call, so this method works in the same units as
            // Size. The value stays in the property and is then also used by later GetCursorArea
            // calls.
            FactorPixelMeter = 1;


            // Width / 2 is integer division before the multiply. A 32x32 bitmap at (100, 200)
            // gives maxX 116, minX 84, maxY 216 and minY 184. A width of 33 still gives a
            // half-width of 16.
            cursorArea.maxX = point.X + FactorPixelMeter * (Size.Width / 2);
            cursorArea.maxY = point.Y + FactorPixelMeter * (Size.Height / 2);
            cursorArea.minX = point.X - FactorPixelMeter * (Size.Width / 2);
            cursorArea.minY = point.Y - FactorPixelMeter * (Size.Height / 2);

            return CPStatus.OK;
        }        
        /// <summary>
        /// Расчет области курсора в метрах
        /// </summary>
        /// <param name="x"> X</param>
        /// <param name="y"> Y</param>
        /// <param name="cursorArea"> Область курсора</param>
        public CPStatus GetCursorArea(double x, double y, out SysaNix.CPGlobalStructs.CPCursorArea cursorArea)
        {
            // Same formula as GetCursorWorldArea but with the stored FactorPixelMeter. Until
            // something sets it, the double default of 0 collapses the area to the single point
            // (x, y).
            cursorArea.maxX = x + FactorPixelMeter * (Size.Width / 2);
            cursorArea.maxY = y + FactorPixelMeter * (Size.Height / 2);
            cursorArea.minX = x - FactorPixelMeter * (Size.Width / 2);
            cursorArea.minY = y - FactorPixelMeter * (Size.Height / 2);

            return CPStatus.OK;
        }
        /// <summary>
        /// Загрузка курсора
        /// </summary>
        /// <param name="cursorOperation"> Тип оператора</param>
        /// <param name="color"> Цвет курсора</param>
        public Cursor GetCursor(CursorOperation cursorOperation, CursorColor color)
        {
            // Clearing first means an operation or color with no matching case leaves Bitmap null.
            // Then Size falls back to the default cursor and the method returns Cursors.Default.
            // Type keeps whatever the previous call set.
            Bitmap = null;
            IntPtr iconHandle;
            // Operation is recorded before the switch, so it reflects the request even when no
            // case matches.
            Operation = cursorOperation;
            // Each operation has five color variants. Default and White reuse one bitmap and are
            // told apart only by Type.
            switch (cursorOperation)
            {
                //Курсоры по умолчанию
                case CursorOperation.Default:
                    // Any CursorColor value not listed here leaves Bitmap null and falls through
                    // to Cursors.Default below.
                    switch (color)
                    {
                        case CursorColor.Default:
                            // For every operation, the Default color case uses the plain bitmap
                            // and the Type named after the operation alone.
                            Bitmap = GlobalCursors.Default; Type = CursorType.Default;
                            break;
                        case CursorColor.White:
                            // Same image as the Default color, but a separate Type value, so
                            // callers can still tell which color was asked for.
                            Bitmap = GlobalCursors.Default; Type = CursorType.DefaultWhite;
                            break;
                        case CursorColor.DarkGray:
                            Bitmap = GlobalCursors.DefaultDarkGray; Type = CursorType.DefaultDarkGray;
                            break;
                        case CursorColor.Black:
                            Bitmap = GlobalCursors.DefaultBlack; Type = CursorType.DefaultBlack;
                            break;
                        case CursorColor.LightGray:
                            Bitmap = GlobalCursors.DefaultLightGray; Type = CursorType.DefaultLightGray;
                            break;
                    }
                    break;
                //Курсоры для снэпа
                case CursorOperation.Snap:
                    switch (color)
                    {
                        case CursorColor.Default:
                            Bitmap = GlobalCursors.Snap; Type = CursorType.Snap;
                            break;
                        case CursorColor.White:
                            Bitmap = GlobalCursors.Snap; Type = CursorType.SnapWhite;
                            break;
                        case CursorColor.DarkGray:
                            Bitmap = GlobalCursors.SnapDarkGray; Type = CursorType.SelectionDarkGray;
                            break;
                        case CursorColor.Black:
                            Bitmap = GlobalCursors.SnapBlack; Type = CursorType.SelectionBlack;
                            break;
                        case CursorColor.LightGray:
                            Bitmap = GlobalCursors.SnapLightGray; Type = CursorType.SelectionLightGray;
                            break;
                    }
                    break;

                //Курсоры для копирования
                case CursorOperation.Copy:
                    switch (color)
                    {
                        case CursorColor.Default:
                            Bitmap = GlobalCursors.Copy; Type = CursorType.Copy;
                            break;
                        case CursorColor.White:
                            Bitmap = GlobalCursors.Copy; Type = CursorType.CopyWhite;
                            break;
                        case CursorColor.DarkGray:
                            Bitmap = GlobalCursors.CopyDarkGray; Type = CursorType.CopyDarkGray;
                            break;
                        case CursorColor.Black:
                            Bitmap = GlobalCursors.CopyBlack; Type = CursorType.CopyBlack;
                            break;
                        case CursorColor.LightGray:
                            Bitmap = GlobalCursors.CopyLightGray; Type = CursorType.CopyLightGray;
                            break;
                    }
                    break;

                //Курсоры для перемещения вершин
                case CursorOperation.MoveVertex:
                    switch (color)
                    {
                        case CursorColor.Default:
                            Bitmap = GlobalCursors.MoveVertex; Type = CursorType.MoveVertex;
                            break;
                        case CursorColor.White:
                            Bitmap = GlobalCursors.MoveVertex; Type = CursorType.MoveVertexWhite;
                            break;
                        case CursorColor.DarkGray:
                            Bitmap = GlobalCursors.MoveVertexDarkGray; Type = CursorType.MoveVertexDarkGray;
                            break;
                        case CursorColor.Black:
                            Bitmap = GlobalCursors.MoveVertexBlack; Type = CursorType.MoveVertexBlack;
                            break;
                        case CursorColor.LightGray:
                            Bitmap = GlobalCursors.MoveVertexLightGray; Type = CursorType.MoveVertexLightGray;
                            break;
                    }
                    break;
                //Курсоры для выбора объекта
                case CursorOperation.Selection:
                    switch (color)
                    {
                        case CursorColor.Default:
                            Bitmap = GlobalCursors.Selection; Type = CursorType.Selection;
                            break;
                        case CursorColor.White:
                            Bitmap = GlobalCursors.Selection; Type = CursorType.SelectionWhite;
                            break;
                        case CursorColor.DarkGray:
                            Bitmap = GlobalCursors.SelectionDarkGray; Type = CursorType.SelectionDarkGray;
                            break;
                        case CursorColor.Black:
                            Bitmap = GlobalCursors.SelectionBlack; Type = CursorType.SelectionBlack;
                            break;
                        case CursorColor.LightGray:
                            Bitmap = GlobalCursors.SelectionLightGray; Type = CursorType.SelectionLightGray;
                            break;
                    }
                    break;
                //Курсоры для перемещения объектов
                case CursorOperation.MoveObject:
                    switch (color)
                    {
                        case CursorColor.Default:
                            Bitmap = GlobalCursors.MoveObject; Type = CursorType.MoveObject;
                            break;
                        case CursorColor.White:
                            Bitmap = GlobalCursors.MoveObject; Type = CursorType.MoveObjectWhite;
                            break;
                        case CursorColor.DarkGray:
                            Bitmap = GlobalCursors.MoveObjectDarkGray; Type = CursorType.MoveObjectDarkGray;
                            break;
                        case CursorColor.Black:
                            Bitmap = GlobalCursors.MoveObjectBlack; Type = CursorType.MoveObjectBlack;
                            break;
                        case CursorColor.LightGray:
                            Bitmap = GlobalCursors.MoveObjectLightGray; Type = CursorType.MoveObjectLightGray;
                            break;
                    }
                    break;             
               
            }
            // Bitmap is non-null only when one of the cases above matched.
            if (Bitmap != null)
            {
                // GetHicon creates a new Windows icon handle from the bitmap on each call, and the
                // Cursor is built from that handle.
                iconHandle = Bitmap.GetHicon();
                return new Cursor(iconHandle);
            }
            // Unmatched requests get the standard arrow cursor instead of null, so callers can
            // always assign the result.
            return Cursors.Default;
        }
        /// <summary>
        /// Спрятать курсор
        /// </summary>
        public void Hide()
        {
            // Cursor.Hide acts on the system cursor, not just this object. Hide and Show calls
            // must be balanced, so two Hide calls need two Show calls. Hidden, being a bool, does
            // not count them.
            Cursor.Hide();
            // Recorded after the call so Hidden matches the last request made through this class.
            Hidden = true;
        }
        /// <summary>
        /// Показать курсор
        /// </summary>
        public void Show()
        {
            // Undoes one Hide. If Hide was called more than once elsewhere, the cursor may stay
            // invisible even though Hidden becomes false.
            Cursor.Show();
            Hidden = false;
        }

        /// <summary>
        /// Устанавливает позицию курсора
        /// </summary>
        /// <param name="x">X</param>
        /// <param name="y">Y</param>
        public void Position(int x, int y)
        {
            // Cursor.Position is in screen coordinates, so x and y must already be converted from
            // any control or world coordinates.
            Cursor.Position = new Point(x, y);
        }
        /// <summary>
        /// Устанавливает позицию курсора
        /// </summary>
        /// <param name="point">Точка</param>
        public void Position(Point point)
        {
            // Same as the integer overload, taking a ready System.Drawing.Point in screen
            // coordinates.
            Cursor.Position = point;
        }
     
        #endregion        
    }
}
