/*
 * A Windows Forms control that shows one image, with one color keyed out as transparent. Assigning
 * the image resizes the control to the image at 1:1, without the screen-based scaling. The
 * background is painted the same way as for a button: the parent form's image, offset by the
 * control's location.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Teldero.Controls
{
	public class BitmapLabel : System.Windows.Forms.Control
	{
		#region fields

		ImageAttributes m_ImageAttributes;
		Rectangle		m_DestinationRectangle;                       

		Color			m_TransparencyColor;

		Image			m_ButtonNormalImage;
		Image			m_BackgroundImage;

		#endregion fields

		#region constructor and destructor

		/// <summary>
		/// Creates ImageAttributes before setting TransparencyColor, since the setter applies the
		/// color key only when the attributes exist.
		/// </summary>
		public BitmapLabel(IContainer container)
		{
			container.Add(this);

			InitializeComponent();

			m_ImageAttributes = new ImageAttributes();
			m_DestinationRectangle = new Rectangle(0,0,0,0);
			this.TransparencyColor = Color.FromArgb(255, 0, 255);

			this.Width	= 100;
			this.Height	= 50;
		}


		#endregion constructor and destructor

		#region event handling

		/// <summary>
		/// Draws nothing until ButtonNormalImage is assigned.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			DrawButtonNormal(e.Graphics);	
		}

		/// <summary>
		/// A label at 30, 10 draws the background from -30, -10; with a parent that is not a Form,
		/// no background is painted.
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

		private void DrawButtonNormal(Graphics g)
		{			
			if (m_ButtonNormalImage != null)
			{
				g.DrawImage
					(	m_ButtonNormalImage, m_DestinationRectangle, 0, 0, 
						m_ButtonNormalImage.Width, m_ButtonNormalImage.Height,
						GraphicsUnit.Pixel,	m_ImageAttributes
					);
			}	
		}

		#endregion private methods

		#region public properties

		/// <summary>
		/// Low and high key are equal, so only that one color is transparent.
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
		/// A 40 by 20 image gives a 40 by 20 control and rectangle; null changes neither.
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

				this.Width = m_ButtonNormalImage.Width;
				this.Height = m_ButtonNormalImage.Height;

				m_DestinationRectangle   
					= new Rectangle(0, 0, m_ButtonNormalImage.Width, m_ButtonNormalImage.Height);				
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
		/// Unlike the container constructor, this one leaves the control at the base class's
		/// default size.
		/// </summary>
		public BitmapLabel() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_ImageAttributes = new ImageAttributes();
			this.TransparencyColor = Color.FromArgb(255, 0, 255);
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		/// <summary>
		/// Created in InitializeComponent, and disposed by Dispose only when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components;


	}
}
