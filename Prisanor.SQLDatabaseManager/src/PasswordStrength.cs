using System;
using System.Drawing;
using System.Windows.Forms;
using Prisanor.RENNENEX.Localization;

namespace Prisanor.SQLDatabaseManager
{
	/// <summary>
	/// Rates a password and shows the rating as a coloured bar with its name. One point each for
	/// a length of 8 or more, a length of 12 or more, upper and lower case letters together, a
	/// digit and a character that is neither: 0-1 points is VeryWeak, then Weak, Medium, Strong
	/// and VeryStrong at 5.
	/// </summary>
	public class PasswordStrength : UserControl
	{
		public enum Strength { VeryWeak, Weak, Medium, Strong, VeryStrong }

		private static readonly Color[] StrengthColors = new Color[] { Color.Firebrick, Color.OrangeRed, Color.Gold, Color.YellowGreen, Color.ForestGreen };

		private long mLangID = 1;
		private Strength mStrength = Strength.VeryWeak;
		private int mScore = 0;
		private string mOffice2007ColorScheme = "";
		private Color mOffice2007CustomColor = Color.Empty;
		private Janus.Windows.Common.VisualStyleManager mVisualStyleManager;

		public PasswordStrength()
		{
			this.DoubleBuffered = true;
		}

		public long LangID
		{
			get { return mLangID; }
			set { mLangID = value; Invalidate(); }
		}

		public Strength PswdStrength
		{
			get { return mStrength; }
		}

		public string Office2007ColorScheme
		{
			get { return mOffice2007ColorScheme; }
			set { mOffice2007ColorScheme = value; }
		}

		public Color Office2007CustomColor
		{
			get { return mOffice2007CustomColor; }
			set { mOffice2007CustomColor = value; }
		}

		public Janus.Windows.Common.VisualStyleManager VisualStyleManager
		{
			get { return mVisualStyleManager; }
			set { mVisualStyleManager = value; }
		}

		/// <summary>
		/// Rates the password, shows the rating and returns its points (0 to 5).
		/// </summary>
		public int CheckPasswordStrength(string password)
		{
			bool upper = false, lower = false, digit = false, other = false;
			foreach (char c in password)
			{
				if (char.IsUpper(c)) upper = true;
				else if (char.IsLower(c)) lower = true;
				else if (char.IsDigit(c)) digit = true;
				else other = true;
			}
			int score = 0;
			if (password.Length >= 8) score++;
			if (password.Length >= 12) score++;
			if (upper && lower) score++;
			if (digit) score++;
			if (other) score++;

			mScore = score;
			mStrength = score <= 1 ? Strength.VeryWeak : (Strength)(score - 1);
			Invalidate();
			return score;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle bar = new Rectangle(0, 0, (Width - 1) * (mScore + 1) / 6, Height - 1);
			using (Brush brush = new SolidBrush(StrengthColors[(int)mStrength]))
				e.Graphics.FillRectangle(brush, bar);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
			TextRenderer.DrawText(e.Graphics, LocalizationFunctions.GetLocalizedText(mLangID, "Common", mStrength.ToString()), Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}
	}
}
