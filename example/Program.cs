/*
 * Builds a 400 by 300 Form whose background is an orange ellipse on white, puts a BitmapButton and
 * a BitmapLabel on it, and runs the message loop. Each control's pictures are coloured rectangles
 * with a magenta ellipse in the middle. Each control is also handed the form's own picture as its
 * BackgroundImage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Teldero.Controls.Example
{
	/// <summary>
	/// Hosts one BitmapButton and one BitmapLabel on a Form whose picture shows through their
	/// magenta parts. Every picture is drawn here in code.
	/// </summary>
	class Program
	{
		#region pictures

		/// <summary>
		/// Fills the picture with the colour, then inscribes a magenta ellipse in its middle half.
		/// For 60 by 30 the ellipse starts at (15, 7) and is 30 by 15, because 30 / 4 truncates to
		/// 7.
		/// </summary>
		static Bitmap Picture(int width, int height, Color color)
		{
			Bitmap picture = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(picture))
			{
				g.Clear(color);
				g.FillEllipse(new SolidBrush(Color.FromArgb(255, 0, 255)), width / 4, height / 4, width / 2, height / 2);
			}
			return picture;
		}

		/// <summary>
		/// Its 400 by 300 size also sets the form's ClientSize, so the picture covers the client
		/// area exactly.
		/// </summary>
		static Bitmap FormPicture()
		{
			Bitmap picture = new Bitmap(400, 300);
			using (Graphics g = Graphics.FromImage(picture))
			{
				g.Clear(Color.White);
				g.FillEllipse(Brushes.Orange, 20, 20, 360, 260);
			}
			return picture;
		}

		#endregion pictures

		/// <summary>
		/// Windows Forms needs the UI thread to be a single-threaded apartment.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Bitmap formPicture = FormPicture();
			IContainer container = new Container();

			Form form = new Form();
			form.Text = "Teldero.Controls example";
			form.ClientSize = formPicture.Size;
			form.BackgroundImage = formPicture;

			BitmapButton button = new BitmapButton(container);
			button.ButtonNormalImage = Picture(60, 30, Color.SteelBlue);
			button.ButtonPushedImage = Picture(60, 30, Color.Firebrick);
			button.ButtonFocusedImage = Picture(60, 30, Color.ForestGreen);
			// Under a Form, the tests expect a control to draw the part of this picture at its own
			// location, so the form's ellipse shows through the magenta ellipse.
			button.BackgroundImage = formPicture;
			button.Location = new Point(40, 60);
			button.Click += delegate { Console.WriteLine("BitmapButton clicked"); };
			form.Controls.Add(button);

			BitmapLabel label = new BitmapLabel(container);
			label.ButtonNormalImage = Picture(120, 40, Color.Gold);
			label.BackgroundImage = formPicture;
			label.Location = new Point(220, 180);
			form.Controls.Add(label);

			// Blocks until the form is closed.
			Application.Run(form);
		}
	}
}
