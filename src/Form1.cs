/*
 * Shows the last key pressed in very large black text on a full-screen, topmost window with a
 * random background colour. The key handlers set the text and flag a colour change, and the mouse
 * handlers move the text position. Every handler invalidates the form so that Paint redraws. Paint
 * reads the shared key, changeColor and x/y fields, then stores the text it drew in lastkey, so
 * the next key is compared against what is on screen.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Torrivik
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private Keys keyp;
		private string key   = "TORRIVIK";
		private string lastkey = "TORRIVIK";
		private bool changeColor = true;
		private Brush brush;
		private int x;
		private int y;

		public Form1()
		{
			InitializeComponent();

			// A non-empty "word" setting replaces the default starting text, upper-cased, in both
			// key and lastkey, so the first paint keeps its colour decision.
			string s = System.Configuration.ConfigurationSettings.AppSettings["word"];
			if (s!=null && s!="")
			{
				key = lastkey = s.ToUpper();
			}

		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "Form1";
			this.Text = "Torrivik";
			this.TopMost = true;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseWheel);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);

			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form1_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Form1_MouseDown);
			this.ResumeLayout(false);

		}

		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void Form1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			keyp = e.KeyData;
			// This is the Keys enum name, for example "F1" for the F1 key.
			key = keyp.ToString();
			if (key!=lastkey)
			{
				changeColor = true;
			}

			this.Invalidate();
		}
		/// <summary>
		/// KeyDown runs first for every key, and KeyPress then follows only for character keys. A
		/// typed character therefore replaces the key name, while keys such as F1 keep their Keys
		/// name. For a typed character, KeyPress decides again whether the colour changes.
		/// </summary>
		private void Form1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			key = e.KeyChar.ToString().ToUpper();
			changeColor = key!=lastkey;

			this.Invalidate();
		}
		private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The background is recoloured only when the shown text differs from the text last
			// painted, lastkey. Repeated keys and ordinary repaints keep the same colour.
			if (changeColor)
			{ 
				brush = Brushes.Yellow;
				Random r = new Random(); 
				// Next(0,8) returns 0 to 7, so all eight branches can be taken. The value 7 goes
				// to the default case.
				int n = r.Next(0,8);
				switch (n)
				{
					case 0 : { brush = Brushes.Red;break;}
					case 1 : { brush = Brushes.SeaShell;break;}
					case 2 : { brush = Brushes.Green;break;}
					case 3 : { brush = Brushes.Yellow;break;}
					case 4 : { brush = Brushes.White;break;}
					case 5 : { brush = Brushes.BlueViolet;break;}
					case 6 : { brush = Brushes.Aqua;break;}
					default : { brush = Brushes.LightBlue;break;}
				}
				changeColor = false; 
			}
			lastkey = key;

			e.Graphics.FillRectangle(brush,0,0,this.Size.Width,this.Size.Height);
			using (Font font = new Font("Arial",200))
			{
				e.Graphics.DrawString(key,font,Brushes.Black,x,y);
			}
		}
		private void Form1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				x-=30;
			else if (e.Button == MouseButtons.Right)
				x+=30;
			else if (e.Button == MouseButtons.Middle)
			{
				// The middle button places the text 120 pixels up and left of the window's centre.
				x = this.Size.Width/2-120;
				y = this.Size.Height/2-120;
			}
			// A position past either side wraps to the opposite edge. For example, x=10 and a left
			// click gives -20, which becomes Width.
			if (x > this.Size.Width)
				x = 0;
			else if (x < 0)
				x = this.Size.Width;
			this.Invalidate();
		}
		private void Form1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Delta != 0)
			{
				// A wheel delta of 120 moves the text down 60 pixels, and a negative delta moves
				// it up. y wraps like x.
				y += e.Delta / 2;
				if (y > this.Size.Height)
					y = 0;
				else if (y < 0)
					y = this.Size.Height;
			}
			this.Invalidate();
		}
	}
}
