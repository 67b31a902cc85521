/*
 * Tests Form1 by subclassing it so its protected keyboard, mouse and paint handlers can be called
 * directly, then reading its private fields by reflection to check the state after each simulated
 * input. Each test builds a fresh form, so no state carries between tests. Within a test the steps
 * run in order, and each assertion depends on the state the previous steps left.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Torrivik.Tests
{
	// Drives Form1 through the events that InitializeComponent wires; the tests' App.config sets word to "hello".
	public class Form1Tests
	{
		private class TestForm : Torrivik.Form1
		{
			public void Key(System.Windows.Forms.Keys keyData, char keyChar)
			{
				this.OnKeyDown(new KeyEventArgs(keyData));
				// A zero char stands for keys such as F1 that produce no character, so only the
				// key-down event is raised for them.
				if (keyChar != '\0')
					this.OnKeyPress(new KeyPressEventArgs(keyChar));
			}

			public void Mouse(System.Windows.Forms.MouseButtons button, int delta)
			{
				MouseEventArgs e = new MouseEventArgs(button, 1, 0, 0, delta);
				// A zero delta means a button click and any other value means a wheel turn, which
				// is why the wheel test passes MouseButtons.None.
				if (delta == 0)
					this.OnMouseDown(e);
				else
					this.OnMouseWheel(e);
			}

			public System.Drawing.Bitmap Draw()
			{
				// Paints into an offscreen bitmap the size of the whole form, and the caller must
				// dispose it.
				Bitmap bitmap = new Bitmap(this.Size.Width, this.Size.Height);
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					this.OnPaint(new PaintEventArgs(graphics, this.ClientRectangle));
				}
				return bitmap;
			}

			public object Field(string name)
			{
				// The field is looked up on Form1 because private base-class fields are not found
				// through TestForm; a wrong name makes GetField return null, so GetValue throws.
				return typeof(Torrivik.Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
			}
		}

		[Fact]
		public void StartPaintsTheWordInBlackOnAColour()
		{
			using (TestForm form = new TestForm())
			using (Bitmap bitmap = form.Draw())
			{
				int background = ((SolidBrush)form.Field("brush")).Color.ToArgb();
				Assert.NotEqual(Color.Black.ToArgb(), background);
				Assert.Equal(background, bitmap.GetPixel(0, 0).ToArgb());
				bool black = false;
				for (int x = 0; x < bitmap.Width && !black; x++)
					for (int y = 0; y < bitmap.Height && !black; y++)
						black = bitmap.GetPixel(x, y).ToArgb() == Color.Black.ToArgb();
				Assert.True(black);
			}
		}

		[Fact]
		public void WordSettingIsShownInCapitals()
		{
			using (TestForm form = new TestForm())
			{
				Assert.Equal("HELLO", form.Field("key"));
			}
		}

		[Fact]
		public void KeysAreShownAndOnlyNewTextAsksForANewColour()
		{
			using (TestForm form = new TestForm())
			{
				form.Key(Keys.A, 'a');
				Assert.Equal("A", form.Field("key"));
				form.Key(Keys.F1, '\0');
				Assert.Equal("F1", form.Field("key"));
				// The repeated F1 comes after a paint and must leave changeColor false, while new
				// key text such as "1" sets it true again.
				form.Draw().Dispose();
				form.Key(Keys.F1, '\0');
				Assert.Equal(false, form.Field("changeColor"));
				form.Key(Keys.D1, '1');
				Assert.Equal("1", form.Field("key"));
				Assert.Equal(true, form.Field("changeColor"));
				form.Draw().Dispose();
				form.Key(Keys.D1, '1');
				Assert.Equal(false, form.Field("changeColor"));
			}
		}

		[Fact]
		public void MouseButtonsMoveTheTextAndWrap()
		{
			using (TestForm form = new TestForm())
			{
				Size size = form.Size;
				form.Mouse(MouseButtons.Right, 0);
				Assert.Equal(30, form.Field("x"));
				form.Mouse(MouseButtons.Left, 0);
				Assert.Equal(0, form.Field("x"));
				// From 0, a left click is expected to wrap x to the form width, and a right click
				// then wraps it back to 0.
				form.Mouse(MouseButtons.Left, 0);
				Assert.Equal(size.Width, form.Field("x"));
				form.Mouse(MouseButtons.Right, 0);
				Assert.Equal(0, form.Field("x"));
				form.Mouse(MouseButtons.Middle, 0);
				Assert.Equal(size.Width / 2 - 120, form.Field("x"));
				Assert.Equal(size.Height / 2 - 120, form.Field("y"));
			}
		}

		[Fact]
		public void WheelMovesTheTextDownAndWraps()
		{
			using (TestForm form = new TestForm())
			{
				form.Mouse(MouseButtons.None, 120);
				Assert.Equal(60, form.Field("y"));
				// Each 120 of delta moves y by 60, so from 60 a delta of -240 wraps y to the form
				// height, and +120 from there wraps it to 0.
				form.Mouse(MouseButtons.None, -240);
				Assert.Equal(form.Size.Height, form.Field("y"));
				form.Mouse(MouseButtons.None, 120);
				Assert.Equal(0, form.Field("y"));
			}
		}
	}
}
