// Stand-in for the host library's custom button: a WinForms button drawn from three images, with
// its text in its own font.
using System.Drawing;
using System.Windows.Forms;

namespace Saitek.CustomButton
{
    public class CustomButton : Button
    {
        private Image m_imageDefault;
        private Image m_current;
        private string m_textOnButton;

        public Image imageOver;
        public Image imagePressed;
        public Font textFont;

        /// <summary>
        /// The button takes the size of this image.
        /// </summary>
        public Image imageDefault
        {
            get { return m_imageDefault; }
            set
            {
                m_imageDefault = m_current = value;
                Size = value.Size;
            }
        }

        public string textOnButton
        {
            get { return m_textOnButton; }
            set
            {
                m_textOnButton = value;
                Invalidate();
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            ShowImage(imageOver);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            ShowImage(m_imageDefault);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ShowImage(imagePressed);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ShowImage(imageOver);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Without a call to base.OnPaint, the Button's own face and Text are not drawn and Paint
        /// handlers never run; only the current image and textOnButton show.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_current != null)
                e.Graphics.DrawImage(m_current, ClientRectangle);
            TextRenderer.DrawText(e.Graphics, m_textOnButton, textFont ?? Font, ClientRectangle, ForeColor);
        }

        private void ShowImage(Image image)
        {
            m_current = image;
            Invalidate();
        }
    }
}
