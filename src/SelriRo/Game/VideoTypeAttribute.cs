using System;

namespace SelriRo.Game
{
	/// <summary>
	/// The file name and extension of a recorded video type.
	/// </summary>
	public class VideoTypeAttribute : Attribute
	{
		public string Name { get; private set; }
		public string Extension { get; private set; }

		public VideoTypeAttribute(string name, string extension)
		{
			Name = name;
			Extension = extension;
		}
	}
}
