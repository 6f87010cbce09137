/*
 * A Windows Forms base form for MDI children that, with EnlargeAsMaximizeInMDI on, answers a
 * maximize by staying in Normal state and filling the parent area below its tool and menu strips;
 * the next maximize restores the earlier bounds. Resize does the toggling, ResizeEnd records the
 * bounds to restore, and OnParentChanged measures the strip height taken off the enlarged size.
 */
#region

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

#endregion

namespace Talribex.T_Controls
{
    public class Form_MDI_childSpecial : Form
    {
        #region Fields

        /// <summary>
        /// These bounds are restored on the second maximize, and they only change while the form is
        /// not enlarged.
        /// </summary>
        private System.Drawing.Size _oldSize;
        private System.Drawing.Point _oldLocation;
        /// <summary>
        /// Only Height is ever added to, so Width stays zero.
        /// </summary>
        private Size parentOffset;
        /// <summary>
        /// True while the form is in its enlarged Normal state.
        /// </summary>
        private bool _isMaximized;
        private bool _enlargeAsMaximizeInMDI;
        private System.ComponentModel.IContainer components;

        #endregion

        #region Properties

        [Browsable(true), DefaultValue(false)]
        public bool EnlargeAsMaximizeInMDI
        {
            get { return _enlargeAsMaximizeInMDI; }
            set { _enlargeAsMaximizeInMDI = value; }
        }

        #endregion

        #region Constructors

        public Form_MDI_childSpecial()
        {
            InitializeComponent();
            _oldLocation = this.Location;
            _oldSize = this.Size;
        }

        #endregion

        #region Events Handling

        private void Form_MDI_childSpecial_Resize(object sender, EventArgs e)
        {
            if (this.IsMdiChild)
            {
                if ((this._enlargeAsMaximizeInMDI) && (this.WindowState == FormWindowState.Maximized))
                {
                    if (_isMaximized)
                    {
                        this.WindowState = FormWindowState.Normal;
                        this.Size = _oldSize;
                        this.Location = _oldLocation;
                        _isMaximized = false;
                    }
                    else
                    {
                        this.WindowState = FormWindowState.Normal;
                        // With a 1000x700 parent and strips totalling 50 pixels high, the result
                        // is 980x605.
                        this.Size = new Size(this.MdiParent.Width - 20,
                                             this.MdiParent.Height - 45) - this.parentOffset;
                        this.Location = new Point(0, 0);
                        _isMaximized = true;
                    }
                }
                else
                {
                    // Any other state, or the feature being off, clears the flag, so the next
                    // maximize enlarges instead of restoring.
                    _isMaximized = false;
                }
            }
        }


        private void Form_MDI_childSpecial_ResizeEnd(object sender, EventArgs e)
        {
            if (this.IsMdiChild)
            {
                // Skipping this while enlarged keeps the bounds from before enlargement.
                if (!_isMaximized)
                {
                    _oldLocation = this.Location;
                    _oldSize = this.Size;
                }
            }
        }


        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // A fresh zero size stops strips of a former parent from being counted again.
            this.parentOffset = new Size();
            if (this.MdiParent != null)
            {
                foreach (Control control in this.MdiParent.Controls)
                {
                    if (control is ToolStrip || control is MenuStrip)
                    {
                        this.parentOffset.Height += control.Height;
                    }
                }
            }
        }

        #endregion

        #region Dispose Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Initialization

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.components = new System.ComponentModel.Container();
            this.ResizeEnd += new System.EventHandler(this.Form_MDI_childSpecial_ResizeEnd);
            this.Resize += new System.EventHandler(this.Form_MDI_childSpecial_Resize);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
