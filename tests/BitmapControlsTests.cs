/*
 * Places each control on a green Form, gives it a 20 by 10 test picture, and renders it with
 * DrawToBitmap onto an orange-cleared bitmap. It then reads single pixels on row 5 to check
 * scaling, the see-through key colour, the state pictures and the background.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Teldero.Controls.Tests
{
	/// <summary>
	/// Each control is placed on a Form as a host places it, its pictures are drawn here, and the
	/// result is read as pixels from DrawToBitmap. A picture is 20 by 10: x below 5 is the key
	/// colour, x from 5 to 14 is its own colour, x from 15 on is black. At row 5, KeyX lies in
	/// the key part, ShownX in the coloured part scaled or not, FarX in the coloured part when the
	/// picture is scaled by 2 and in the black part when it is not.
	/// </summary>
	public class BitmapControlsTests
	{
		#region helpers

		static readonly Color Key		= Color.FromArgb(255, 0, 255);
		static readonly Color FormColor	= Color.Green;
		static readonly Color Untouched	= Color.Orange;

		const int KeyX		= 2;
		const int ShownX	= 12;
		const int FarX		= 17;
		const int Row		= 5;

		static Bitmap Picture(Color color, Color key)
		{
			Bitmap picture = new Bitmap(20, 10);
			using (Graphics g = Graphics.FromImage(picture))
			{
				g.Clear(Color.Black);
				g.FillRectangle(new SolidBrush(key), 0, 0, 5, 10);
				g.FillRectangle(new SolidBrush(color), 5, 0, 10, 10);
			}
			return picture;
		}

		static Form NewForm()
		{
			Form form = new Form();
			form.BackColor = FormColor;
			return form;
		}

		/// <summary>
		/// Any kind other than "button" or "label" uses the parameterless constructor. The result
		/// is dynamic so tests can set members such as TransparencyColor without a cast.
		/// </summary>
		static dynamic Place(Control parent, string kind, Bitmap picture)
		{
			IContainer container = new Container();
			dynamic control;
			if (kind == "button")
				control = new BitmapButton(container);
			else if (kind == "label")
				control = new BitmapLabel(container);
			else
				control = new BitmapLabel();
			parent.Controls.Add(control);
			control.ButtonNormalImage = picture;
			return control;
		}

		static Color PixelAt(Control control, int x)
		{
			// Cleared to Untouched first, so a pixel the control leaves unpainted reads orange
			// rather than a default.
			Bitmap result = new Bitmap(control.Width, control.Height);
			using (Graphics g = Graphics.FromImage(result))
			{
				g.Clear(Untouched);
			}
			control.DrawToBitmap(result, new Rectangle(0, 0, control.Width, control.Height));
			return result.GetPixel(x, Row);
		}

		static void AssertColor(Color expected, Color actual)
		{
			// Compares ARGB values because Color equality also compares names, and a pixel read
			// back is never equal to a named colour such as Color.Blue.
			Assert.Equal(expected.ToArgb(), actual.ToArgb());
		}

		static void Raise(Control control, string handler, EventArgs e)
		{
			// Reflection reaches Control's protected On* handlers, and the virtual call runs the
			// control's overrides, so states change without real input or focus.
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { e });
		}

		#endregion helpers

		#region drawing and states

		[Fact]
		public void ButtonShowsItsNormalPictureScaledWithTheKeyColourSeeThrough()
		{
			using (Form form = NewForm())
			{
				Control button = Place(form, "button", Picture(Color.Blue, Key));

				// Twice the 20 by 10 picture. FarX 17 maps back to picture x 8.5, inside the
				// coloured band from 5 to 14.
				Assert.Equal(new Size(40, 20), button.Size);
				AssertColor(FormColor, PixelAt(button, KeyX));
				AssertColor(Color.Blue, PixelAt(button, ShownX));
				AssertColor(Color.Blue, PixelAt(button, FarX));
			}
		}

		[Fact]
		public void ButtonFollowsItsState()
		{
			using (Form form = NewForm())
			{
				BitmapButton button = Place(form, "button", Picture(Color.Blue, Key));
				button.ButtonPushedImage = Picture(Color.Red, Key);
				button.ButtonFocusedImage = Picture(Color.Yellow, Key);
				MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

				// Expected order: mouse down shows pushed, up shows normal, Space changes nothing,
				// Return shows pushed, focus shows the focused picture, and losing it shows
				// normal.
				Raise(button, "OnMouseDown", mouse);
				AssertColor(Color.Red, PixelAt(button, ShownX));
				Raise(button, "OnMouseUp", mouse);
				AssertColor(Color.Blue, PixelAt(button, ShownX));
				Raise(button, "OnKeyDown", new KeyEventArgs(Keys.Space));
				AssertColor(Color.Blue, PixelAt(button, ShownX));
				Raise(button, "OnKeyDown", new KeyEventArgs(Keys.Return));
				AssertColor(Color.Red, PixelAt(button, ShownX));
				Raise(button, "OnGotFocus", EventArgs.Empty);
				AssertColor(Color.Yellow, PixelAt(button, ShownX));
				Raise(button, "OnLostFocus", EventArgs.Empty);
				AssertColor(Color.Blue, PixelAt(button, ShownX));

				// With no focused picture, focus draws nothing there and the form colour shows
				// through.
				button.ButtonFocusedImage = null;
				Raise(button, "OnGotFocus", EventArgs.Empty);
				AssertColor(FormColor, PixelAt(button, ShownX));
			}
		}

		[Theory]
		[InlineData("button")]
		[InlineData("label")]
		public void BackgroundIsTheFormPictureAtMinusTheLocationOnlyUnderAForm(string kind)
		{
			Bitmap formPicture = new Bitmap(200, 100);
			using (Graphics g = Graphics.FromImage(formPicture))
			{
				g.Clear(Color.White);
				g.FillRectangle(Brushes.Cyan, 30, 12, 10, 10);
			}
			using (Form form = NewForm())
			{
				dynamic control = Place(form, kind, Picture(Color.Blue, Key));
				// Control pixel (2, 5) corresponds to form-picture pixel (32, 17), which lies in
				// the cyan square spanning 30 to 39 and 12 to 21.
				control.Location = new Point(30, 12);
				AssertColor(FormColor, PixelAt(control, KeyX));

				control.BackgroundImage = formPicture;
				AssertColor(Color.Cyan, PixelAt(control, KeyX));

				Panel panel = new Panel();
				form.Controls.Add(panel);
				panel.Controls.Add(control);
				// Under a Panel the background picture is not used, and the key part stays
				// unpainted.
				AssertColor(Untouched, PixelAt(control, KeyX));
			}
		}

		[Theory]
		[InlineData("label")]
		[InlineData("parameterless label")]
		public void LabelShowsItsPictureUnscaledWithTheKeyColourSeeThrough(string kind)
		{
			using (Form form = NewForm())
			{
				Control label = Place(form, kind, Picture(Color.Blue, Key));

				Assert.Equal(new Size(20, 10), label.Size);
				AssertColor(FormColor, PixelAt(label, KeyX));
				AssertColor(Color.Blue, PixelAt(label, ShownX));
				// Unscaled, x 17 lies in the black band.
				AssertColor(Color.Black, PixelAt(label, FarX));
			}
		}

		[Theory]
		[InlineData("button")]
		[InlineData("label")]
		public void AnotherTransparencyColorIsKeyedOutInstead(string kind)
		{
			using (Form form = NewForm())
			{
				dynamic control = Place(form, kind, Picture(Color.Blue, Key));
				// The blue band turns see-through, and magenta is then drawn like any other
				// colour.
				control.TransparencyColor = Color.Blue;

				AssertColor(Key, PixelAt(control, KeyX));
				AssertColor(FormColor, PixelAt(control, ShownX));
			}
		}

		#endregion drawing and states

		#region edge cases

		[Theory]
		[InlineData("button")]
		[InlineData("label")]
		public void NullPictureKeepsTheSizeAndAColourOneStepOffTheKeyIsDrawn(string kind)
		{
			// Differs from Key by one step of red, so it must be drawn, which shows that keying
			// matches the colour exactly.
			Color nearKey = Color.FromArgb(254, 0, 255);
			using (Form form = NewForm())
			{
				dynamic control = Place(form, kind, Picture(Color.Blue, nearKey));
				AssertColor(nearKey, PixelAt(control, KeyX));

				Size size = control.Size;
				// Clearing the picture must not shrink the control.
				control.ButtonNormalImage = null;
				Assert.Equal(size, control.Size);
			}
		}

		#endregion edge cases
	}
}
