// Stand-in for the Unity engine (UnityEngine): textures that keep their size and image bytes; no pixels are decoded.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		private byte[] data;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Keeps the bytes and takes the size from a PNG or JPEG header; false (size unchanged) for anything else.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			this.data = data;
			if (data == null)
			{
				return false;
			}
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16, 4);
				height = BigEndian(data, 20, 4);
				return true;
			}
			// JPEG: walk the segments up to a start-of-frame marker (C0-CF, except C4, C8 and CC), which holds the size.
			for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + BigEndian(data, i + 2, 2))
			{
				byte marker = data[i + 1];
				if (data[i] != 0xFF)
				{
					break;
				}
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					height = BigEndian(data, i + 5, 2);
					width = BigEndian(data, i + 7, 2);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The bytes last loaded (PNG or JPEG as they came), or empty for a texture never loaded.
		/// </summary>
		public byte[] EncodeToPNG()
		{
			return data != null ? (byte[])data.Clone() : new byte[0];
		}

		private static int BigEndian(byte[] bytes, int offset, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
			{
				value = (value << 8) | bytes[offset + i];
			}
			return value;
		}
	}
}
