/*
 * Holds an id, a caption, a custom caption and a bitmap, all set by the constructor and all
 * writable afterwards.
 */
using System.Drawing;

namespace Manager.Helpers
{
	public class DefaultNameClass
	{
		public DefaultNameClass(int id, string caption, string customCaption, Bitmap bitmap)
		{
			Id = id;
			Caption = caption;
			CustomCaption = customCaption;
			Picture = bitmap;
		}

		public int Id { get; set; }
		public string Caption { get; set; }
		public string CustomCaption { get; set; }
		public Bitmap Picture { get; set; }

	}
}
