/*
 * A caption label with up and down buttons that step through the Captions list and then raise
 * BtnUpClicked or BtnDownClicked to subscribers. The constructor creates Captions, and the caption
 * constructor adds its one entry. SetCurrentCaption picks an entry by value, or shows the text
 * directly while the list is empty.
 */
using DevExpress.XtraEditors;
using Manager.Util;
using System;
using System.ComponentModel;

namespace CommonControls.Editor
{
	public partial class SpinTextEdit : XtraUserControl
	{
		/// <summary>
		/// Backing delegates for the custom events; the click handlers pass this control, not the
		/// button, as sender.
		/// </summary>
		private EventHandler btnUpHandler;
		private EventHandler btnDownHandler;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NavigationList<string> Captions { get; set; }

		public event EventHandler BtnUpClicked
		{
			add
			{
				btnUpHandler += value;
			}
			remove
			{
				btnUpHandler -= value;
			}
		}
		public event EventHandler BtnDownClicked
		{
			add
			{
				btnDownHandler += value;
			}
			remove
			{
				btnDownHandler -= value;
			}
		}

		public void SetCurrentCaption(string _caption)
		{
			if (Captions.Count != 0)
			{
				// Selects the first entry equal to the given text, then shows whatever Current
				// yields for that index.
				Captions.CurrentIndex = Captions.FindIndex(x => x == _caption);
				lblCaption.Text = Captions.Current;
			}
			else
				lblCaption.Text = _caption;
		}

		public SpinTextEdit()
		{
			InitializeComponent();
			Captions = new NavigationList<string>(true);
			Captions.CurrentIndex = 0;
		}
		public SpinTextEdit(string _caption):this()
		{
			Captions.Add(_caption);
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			// The label changes before subscribers run, so they see the new caption.
			lblCaption.Text = Captions.MoveNext;
			if (btnUpHandler != null)
				btnUpHandler(this, e);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			lblCaption.Text = Captions.MovePrevious;
			if (btnDownHandler != null)
				btnDownHandler(this, e);
		}
	}
}
