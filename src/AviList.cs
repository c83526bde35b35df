/*
 * Gives a ListBox its own item painting: the constructor sets a fixed highlight colour and hooks
 * DrawItem, and that handler draws each row's background, fills selected rows with the colour, and
 * writes the item text in white, bold when selected. WinForms raises DrawItem only when the list's
 * DrawMode is an owner-draw mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace WindowsFormsApplication1
{
    class AviList : ListBox
    {
        /// <summary>
        /// Public, so callers can change the selection fill; it is read again on each repaint.
        /// </summary>
        public Color selectedColor;
        public AviList()
        {
            selectedColor = System.Drawing.Color.FromArgb(34, 139, 154);
            DrawItem += customListColor;
        }

        private void customListColor(object sender, DrawItemEventArgs e)
        {
            // Nothing is painted while the list is empty.
            if (Items.Count == 0)
            {
                return;
            }

            // A negative index means there is no item to draw, and Items[e.Index] would throw.
            if (e.Index < 0)
            {
                return;
            }

            var itemBounds = e.Bounds;
            itemBounds.Height = ItemHeight;
            itemBounds.Y = e.Bounds.Top;

            var newFont = new Font(e.Font, (((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? FontStyle.Bold : FontStyle.Regular));
            var linerect = itemBounds;
            linerect.X = 6;
            linerect.Width = itemBounds.Width - itemBounds.X * 2;
            // Centres the text vertically: with an ItemHeight of 20 and a font height of 14, Y
            // moves down (20 - 14) / 2 = 3 pixels.
            linerect.Y += (itemBounds.Height - newFont.Height) / 2;
            linerect.Height = newFont.Height;
            // The args are rebuilt with the new font and the full-height bounds.
            e = new DrawItemEventArgs(e.Graphics, newFont, itemBounds, e.Index, e.State, e.ForeColor, e.BackColor);
            try
            {
                
                e.DrawBackground();
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    using (SolidBrush brush = new SolidBrush(selectedColor))
                    {
                        e.Graphics.FillRectangle(brush, e.Bounds);
                    }
                }

                e.Graphics.DrawString(Items[e.Index].ToString(), newFont, Brushes.White, linerect, StringFormat.GenericDefault);
                e.DrawFocusRectangle();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not add an Item." + ex.Message);
            }
            finally
            {
                // A new Font is created on every paint, so it is disposed here even when drawing
                // fails.
                newFont.Dispose();
            }
        }
    }
}
