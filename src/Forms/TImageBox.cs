/*
 * A picture box that shows one image and back colour normally and a second pair while the mouse is
 * over it. Every property setter and both mouse overrides go through UpdateImage, which reads the
 * shared isHover flag. A property changed in the middle of a hover therefore shows at once, in the
 * pair that matches the current state. NormalImage and HoverImage are hidden aliases of the two
 * image properties, and SetIcon fills both images from UIcon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObveTec.IO;

namespace ObveTec.Windows.Forms
{
    /// <summary>
    /// Picture box used as an icon button: it shows ImageNormal on BackColorNormal, and ImageHover
    /// on BackColorHover while the mouse is over it.
    /// </summary>
    public class TImageBox : PictureBox
    {
        protected Image imageNormal;
        protected Image imageHover;
        protected Color backColorNormal = Color.Transparent;
        protected Color backColorHover = Color.Transparent;
        /// <summary>
        /// This is true only between OnMouseEnter and OnMouseLeave.
        /// </summary>
        protected bool isHover;

        [Category("Appearance")]
        public Image ImageNormal
        {
            get { return this.imageNormal; }
            set { this.imageNormal = value; this.UpdateImage(); }
        }

        [Category("Appearance")]
        public Image ImageHover
        {
            get { return this.imageHover; }
            set { this.imageHover = value; this.UpdateImage(); }
        }

        /// <summary>
        /// Forwards to ImageNormal, so the shown image refreshes the same way. It is kept out of
        /// the property grid and out of editor completion.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Image NormalImage
        {
            get { return this.ImageNormal; }
            set { this.ImageNormal = value; }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public Image HoverImage
        {
            get { return this.ImageHover; }
            set { this.ImageHover = value; }
        }

        [Category("Appearance")]
        public Color BackColorNormal
        {
            get { return this.backColorNormal; }
            set { this.backColorNormal = value; this.UpdateImage(); }
        }

        [Category("Appearance")]
        public Color BackColorHover
        {
            get { return this.backColorHover; }
            set { this.backColorHover = value; this.UpdateImage(); }
        }

        public void SetIcon(string name)
        {
            // GetIcon returns null for an unknown name, which leaves both images null and the box
            // blank in either state.
            this.ImageNormal = UIcon.GetIcon(name, UIcon.IconState.Idle);
            this.ImageHover = UIcon.GetIcon(name, UIcon.IconState.Hover);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isHover = true;
            this.UpdateImage();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isHover = false;
            this.UpdateImage();
        }

        protected void UpdateImage()
        {
            // Either image may be null, which empties the box while it is in that state.
            this.Image = this.isHover ? this.imageHover : this.imageNormal;
            this.BackColor = this.isHover ? this.backColorHover : this.backColorNormal;
        }
    }
}
