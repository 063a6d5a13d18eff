// Stand-in for the Unity engine's textures (Texture2D, RenderTexture, TextureFormat): blank images.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 }

	public class RenderTexture : Object
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth)
		{
		}
	}

	public class Texture2D : Object
	{
		readonly int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>The active render texture is blank, so the pixels stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		/// <summary>A valid PNG of the texture's size, every pixel transparent black.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[width * 4 + 1]; // filter byte 0, then RGBA zeros
				for (int y = 0; y < height; y++)
					zs.Write(row, 0, row.Length);
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] head = new byte[13];
			BigEndian(head, 0, (uint)width);
			BigEndian(head, 4, (uint)height);
			head[8] = 8;  // bits per channel
			head[9] = 6;  // RGBA
			Chunk(png, "IHDR", head);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
		}

		static void Chunk(MemoryStream s, string type, byte[] data)
		{
			byte[] b = new byte[data.Length + 12];
			BigEndian(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++)
				b[4 + i] = (byte)type[i];
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < b.Length - 4; i++)
			{
				crc ^= b[i];
				for (int k = 0; k < 8; k++)
					crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
			}
			BigEndian(b, b.Length - 4, ~crc);
			s.Write(b, 0, b.Length);
		}
	}
}
