/*
 * A Windows Forms control that draws one of three images depending on its state, with one color
 * keyed out as transparent. Mouse, Return key and focus events write the ButtonState property,
 * whose setter invalidates the control so OnPaint redraws with the image for the new state. All
 * three images are stretched into one destination rectangle, sized from the normal image and
 * doubled on a primary screen wider than 320 pixels. When the parent is a Form and a background
 * image is set, the part of that image under the control is painted first, so keyed-out pixels
 * show it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Teldero.Controls
{
	/// <summary>
	/// The three visual states; OnPaint draws one image for each.
	/// </summary>
	public enum ButtonState

	{
		Normal,
		Pushed,
		Focused
		}
	
	public class BitmapButton : Control
	{
		#region fields

		/// <summary>
		/// Written through the ButtonState property so that each change triggers a repaint.
		/// </summary>
		ButtonState		m_ButtonState;

		/// <summary>
		/// Shared by all three draws; TransparencyColor sets its color key.
		/// </summary>
		ImageAttributes m_ImageAttributes;
		/// <summary>
		/// Stays 0 by 0 until a normal image is assigned, so no state image is visible before then,
		/// even if the pushed or focused image is set.
		/// </summary>
		Rectangle		m_DestinationRectangle;                       

		Color			m_TransparencyColor;

		Image			m_ButtonNormalImage;
		Image			m_ButtonPushedImage;
		Image			m_ButtonFocusedImage;

		Image			m_BackgroundImage;

		private System.ComponentModel.IContainer components;

		#endregion fields

		#region constructor and destructor

		/// <summary>
		/// ImageAttributes must exist before TransparencyColor is set, because its setter skips
		/// SetColorKey while the attributes are null.
		/// </summary>
		public BitmapButton(IContainer container)
		{
			container.Add(this);

			InitializeComponent();

			m_ImageAttributes = new ImageAttributes();

			m_ButtonState = ButtonState.Normal;

			m_DestinationRectangle = new Rectangle(0,0,0,0);

			this.TransparencyColor = Color.FromArgb(255, 0, 255);

			this.Width	= 100;
			this.Height	= 50;
		}

		#endregion constructor and destructor

		#region event handling

		/// <summary>
		/// Any mouse button, not just the left one, shows the pushed image.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			ButtonState = ButtonState.Pushed;
		}

		/// <summary>
		/// Wired up in InitializeComponent; only Return pushes the button.
		/// </summary>
		private void BitmapButton_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
				ButtonState = ButtonState.Pushed;
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			// Releasing Return goes back to Normal, as releasing the mouse does.
			base.OnKeyUp(e);
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
				ButtonState = ButtonState.Normal;
		}

		/// <summary>
		/// Goes to Normal, not Focused, even if the control still has focus.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			ButtonState = ButtonState.Normal;
		}

		/// <summary>
		/// A state whose image is null draws nothing over the background.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			switch (m_ButtonState)
			{
				case ButtonState.Normal: 
					DrawButtonNormal(e.Graphics); break;

				case ButtonState.Pushed: 
					DrawButtonPushed(e.Graphics); break;

				case ButtonState.Focused: 
					DrawButtonFocused(e.Graphics); break;
			}	
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			ButtonState = ButtonState.Focused;
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			ButtonState = ButtonState.Normal;
		}

		/// <summary>
		/// Shifting by minus the location lines the image up with the form's origin; a control at
		/// 30, 10 draws the image from -30, -10. When the parent is not a Form, no background is
		/// painted.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (Parent is Form)
			{
				if (m_BackgroundImage != null)
				{
					e.Graphics.DrawImage(m_BackgroundImage, -Location.X, -Location.Y);
				}
				else
				{
					base.OnPaintBackground(e);
				}
			}
		}


		#endregion event handling

		#region private methods

		/// <summary>
		/// Scale factor for the button images: a working area 240 wide gives 1, and 480 wide gives
		/// 2.
		/// </summary>
		private int MultiplierDPI()
		{
			int screenWidth		= System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
		
			if (screenWidth > 320)
			{
				return 2;
			}
			else
			{
				return 1;
			}
		}

		private void DrawButtonNormal(Graphics g)
		{			
			if (m_ButtonNormalImage != null)
			{
				g.DrawImage(m_ButtonNormalImage, m_DestinationRectangle, 0, 0, 
                m_ButtonNormalImage.Width, m_ButtonNormalImage.Height, GraphicsUnit.Pixel,
                m_ImageAttributes);
			}	
		}

		/// <summary>
		/// Uses the rectangle sized from the normal image, so a focused image of another size is
		/// stretched to fit.
		/// </summary>
		private void DrawButtonFocused(Graphics g)
		{
			if (m_ButtonFocusedImage != null)
			{
				g.DrawImage(m_ButtonFocusedImage, m_DestinationRectangle, 0, 0, 
                m_ButtonFocusedImage.Width, m_ButtonFocusedImage.Height, GraphicsUnit.Pixel,
                m_ImageAttributes);
			}
		}

		private void DrawButtonPushed(Graphics g)
		{
			if (m_ButtonPushedImage != null)
			{
				g.DrawImage(m_ButtonPushedImage, m_DestinationRectangle, 0, 0, 
                m_ButtonPushedImage.Width, m_ButtonPushedImage.Height, GraphicsUnit.Pixel, 
                m_ImageAttributes);
			}
		}

		#endregion private methods

		#region public properties

		/// <summary>
		/// The same color is passed as low and high key, so only that exact color becomes
		/// transparent.
		/// </summary>
		public Color TransparencyColor
		{
			get
			{
				return m_TransparencyColor;
			}
			set
			{
				m_TransparencyColor = value;

				if (m_ImageAttributes != null)
				{
					m_ImageAttributes.SetColorKey(m_TransparencyColor, m_TransparencyColor);
				}

			}
		}

		/// <summary>
		/// Only this image sets the control's size; null leaves the rectangle and size unchanged.
		/// </summary>
		public Image ButtonNormalImage
		{
			get
			{
				return m_ButtonNormalImage;
			}
			set
			{
				m_ButtonNormalImage = value;

				if (m_ButtonNormalImage == null) return;

				// Example: a 40 by 20 image on a screen wider than 320 pixels is drawn into an 80
				// by 40 rectangle, and the control itself is sized 80 by 40.
				m_DestinationRectangle = new Rectangle
					(	0, 0,
						m_ButtonNormalImage.Width * MultiplierDPI(), 
						m_ButtonNormalImage.Height * MultiplierDPI()
						);
				this.Width = m_DestinationRectangle.Width;
				this.Height = m_DestinationRectangle.Height;
			}
		}

		public Image ButtonPushedImage
		{
			get
			{
				return m_ButtonPushedImage;
			}
			set
			{
				m_ButtonPushedImage = value;
			}
		}

		public Image ButtonFocusedImage
		{
			get
			{
				return m_ButtonFocusedImage;
			}
			set
			{
				m_ButtonFocusedImage = value;
			}
		}

		public Image BackgroundImage
		{
			get
			{
				return m_BackgroundImage;
			}
			set
			{
				m_BackgroundImage = value;
			}
		}


		/// <summary>
		/// Invalidates even when the value is unchanged.
		/// </summary>
		public ButtonState ButtonState
		{
			get
			{
				return m_ButtonState;
			}
			set
			{
				m_ButtonState = value;
				Invalidate();
			}
		}

		#endregion public properties

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BitmapButton
			// 
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BitmapButton_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion






	}
}
