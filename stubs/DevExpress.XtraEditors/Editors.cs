// Stand-in for the ButtonEdit and DateEdit editors of a commercial Windows Forms library that no
// registry serves, with what the HR screens use of them: a text box with a button that raises
// ButtonClick, and a date box whose EditValue is the date and whose Text is its short date.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class ButtonEdit : TextBox
	{
		readonly Button button = new Button();
		readonly RepositoryItemButtonEdit properties = new RepositoryItemButtonEdit();

		public event ButtonPressedEventHandler ButtonClick;

		// The button stands beside the text box, over its right end (Mono's text box paints over
		// controls inside it).
		public ButtonEdit()
		{
			button.Text = "...";
			button.TabStop = false;
			button.Cursor = Cursors.Default;
			button.Click += delegate
			{
				if (ButtonClick != null && properties.Buttons.Count > 0)
					ButtonClick(this, new ButtonPressedEventArgs(properties.Buttons[0]));
			};
			ParentChanged += delegate { if (Parent != null) Parent.Controls.Add(button); Place(); };
			LocationChanged += delegate { Place(); };
			SizeChanged += delegate { Place(); };
		}

		void Place()
		{
			button.SetBounds(Right - 20, Top, 20, Height);
			button.BringToFront();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			properties.Buttons.Glyph(button);
		}

		public RepositoryItemButtonEdit Properties
		{
			get { return properties; }
		}

		public virtual object EditValue
		{
			get { return Text; }
			set { Text = value == null ? "" : value.ToString(); }
		}
	}

	public class DateEdit : ButtonEdit
	{
		public DateEdit()
		{
			ButtonClick += delegate
			{
				var calendar = new MonthCalendar { MaxSelectionCount = 1 };
				var drop = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false };
				drop.Location = PointToScreen(new System.Drawing.Point(0, Height));
				drop.ClientSize = calendar.Size;
				drop.Controls.Add(calendar);
				if (EditValue != null)
					calendar.SetDate((DateTime)EditValue);
				calendar.DateSelected += delegate { EditValue = calendar.SelectionStart; drop.Close(); };
				drop.Deactivate += delegate { drop.Close(); };
				drop.Show(FindForm());
			};
		}

		public override object EditValue
		{
			get
			{
				DateTime date;
				return DateTime.TryParse(Text, out date) ? (object)date : null;
			}
			set { Text = value == null || value is string && (string)value == "" ? "" : Convert.ToDateTime(value).ToShortDateString(); }
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemButtonEdit : ISupportInitialize
	{
		public readonly EditorButtonCollection Buttons = new EditorButtonCollection();
		public readonly MaskProperties Mask = new MaskProperties();

		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Combo }

	public class EditorButton
	{
		internal readonly bool Combo;

		public EditorButton() { }

		public EditorButton(ButtonPredefines kind)
		{
			Combo = kind == ButtonPredefines.Combo;
		}
	}

	public class EditorButtonCollection : List<EditorButton>
	{
		// The editor's button shows a drop-down arrow for a Combo button, else "...".
		internal void Glyph(Button button)
		{
			button.Text = Count > 0 && this[0].Combo ? "v" : "...";
		}
	}

	public class MaskProperties
	{
		public string EditMask;
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public readonly EditorButton Button;

		public ButtonPressedEventArgs(EditorButton button)
		{
			Button = button;
		}
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
