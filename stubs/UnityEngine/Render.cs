// Stand-in for the game engine (UnityEngine): rendering state (Renderer, Material, Texture2D with a real PNG encoder, Sprite, ParticleSystem, ConstantForce).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Material source)
		{
			if (source != null) {
				color = source.color;
				mainTexture = source.mainTexture;
				name = source.name;
			}
		}
	}

	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;
		// Whether m_Material is this renderer's own copy (a clone makes its own again).
		[NonSerialized] bool m_Instanced;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		// This renderer's own material: the shared one is copied on first use, as in the engine.
		public Material material
		{
			get
			{
				if (!m_Instanced) {
					m_Material = new Material(m_Material);
					m_Instanced = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_Instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public virtual int width
		{
			get { return m_Width; }
			set { m_Width = value; }
		}

		public virtual int height
		{
			get { return m_Height; }
			set { m_Height = value; }
		}
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	// Pixels kept as bytes, 4 per pixel (r, g, b, a), row 0 at the bottom as in the engine.
	public class Texture2D : Texture
	{
		TextureFormat m_Format;
		byte[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Format = format;
			Allocate(width, height);
		}

		void Allocate(int width, int height)
		{
			m_Width = Math.Max(0, width);
			m_Height = Math.Max(0, height);
			m_Pixels = new byte[m_Width * m_Height * 4];
		}

		bool HasAlpha
		{
			get { return m_Format != TextureFormat.RGB24; }
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) {
				return;
			}
			int i = (y * m_Width + x) * 4;
			m_Pixels[i] = ToByte(color.r);
			m_Pixels[i + 1] = ToByte(color.g);
			m_Pixels[i + 2] = ToByte(color.b);
			m_Pixels[i + 3] = HasAlpha ? ToByte(color.a) : (byte)255;
		}

		static byte ToByte(float f)
		{
			return (byte)Math.Round(Mathf.Clamp01(f) * 255f);
		}

		// Reads the screen, which is blank (black) here, into the texture at (destX, destY).
		public void ReadPixels(Rect source, int destX, int destY)
		{
			int w = (int)source.width;
			int h = (int)source.height;
			for (int y = 0; y < h; y++) {
				for (int x = 0; x < w; x++) {
					SetPixel(destX + x, destY + y, Color.black);
				}
			}
		}

		public void Apply()
		{
		}

		// New size; the pixels are cleared.
		public bool Resize(int width, int height)
		{
			Allocate(width, height);
			return true;
		}

		// A real PNG of the pixels: RGB for RGB24, RGBA otherwise, 8 bits per channel.
		public byte[] EncodeToPNG()
		{
			bool alpha = HasAlpha;
			int channels = alpha ? 4 : 3;
			MemoryStream output = new MemoryStream();
			output.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

			byte[] header = new byte[13];
			WriteBigEndian(header, 0, (uint)m_Width);
			WriteBigEndian(header, 4, (uint)m_Height);
			header[8] = 8;
			header[9] = (byte)(alpha ? 6 : 2);
			header[10] = 0;
			header[11] = 0;
			header[12] = 0;
			WriteChunk(output, "IHDR", header);

			MemoryStream compressed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true)) {
				byte[] row = new byte[1 + m_Width * channels];
				// PNG rows go top to bottom; the texture's row 0 is the bottom one.
				for (int y = m_Height - 1; y >= 0; y--) {
					row[0] = 0;
					int o = 1;
					for (int x = 0; x < m_Width; x++) {
						int i = (y * m_Width + x) * 4;
						row[o++] = m_Pixels[i];
						row[o++] = m_Pixels[i + 1];
						row[o++] = m_Pixels[i + 2];
						if (alpha) {
							row[o++] = m_Pixels[i + 3];
						}
					}
					zlib.Write(row, 0, row.Length);
				}
			}
			WriteChunk(output, "IDAT", compressed.ToArray());
			WriteChunk(output, "IEND", new byte[0]);
			return output.ToArray();
		}

		static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static void WriteChunk(Stream output, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, (uint)data.Length);
			output.Write(length, 0, 4);
			byte[] typeBytes = new byte[] { (byte)type[0], (byte)type[1], (byte)type[2], (byte)type[3] };
			output.Write(typeBytes, 0, 4);
			output.Write(data, 0, data.Length);
			uint crc = Crc32.Update(0xFFFFFFFFu, typeBytes, 0, 4);
			crc = Crc32.Update(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] crcBytes = new byte[4];
			WriteBigEndian(crcBytes, 0, crc);
			output.Write(crcBytes, 0, 4);
		}
	}

	// The CRC-32 of PNG chunks (polynomial 0xEDB88320), table-driven.
	internal static class Crc32
	{
		static readonly uint[] table = MakeTable();

		static uint[] MakeTable()
		{
			uint[] t = new uint[256];
			for (uint n = 0; n < 256; n++) {
				uint c = n;
				for (int k = 0; k < 8; k++) {
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}
				t[n] = c;
			}
			return t;
		}

		// Running update: start with 0xFFFFFFFF, finish by xor with 0xFFFFFFFF.
		public static uint Update(uint crc, byte[] data, int offset, int count)
		{
			for (int i = offset; i < offset + count; i++) {
				crc = table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc;
		}

		public static uint Of(byte[] data)
		{
			return Update(0xFFFFFFFFu, data, 0, data.Length) ^ 0xFFFFFFFFu;
		}
	}

	public class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;

		Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			return sprite;
		}

		public Rect rect
		{
			get { return m_Rect; }
		}

		public Texture2D texture
		{
			get { return m_Texture; }
		}
	}

	// Alive until Stop() was called and one second of game time has passed since. As in the engine,
	// IsAlive, Stop and Play include the systems on active child objects unless told otherwise.
	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_Stopped;
		[NonSerialized] float m_StopTime;

		public const float Lifetime = 1f;

		bool SelfAlive()
		{
			return !m_Stopped || Time.time - m_StopTime < Lifetime;
		}

		public bool IsAlive()
		{
			return IsAlive(true);
		}

		public bool IsAlive(bool withChildren)
		{
			if (SelfAlive()) {
				return true;
			}
			if (withChildren) {
				foreach (ParticleSystem child in Children()) {
					if (child.SelfAlive()) {
						return true;
					}
				}
			}
			return false;
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			StopSelf();
			if (withChildren) {
				foreach (ParticleSystem child in Children()) {
					child.StopSelf();
				}
			}
		}

		void StopSelf()
		{
			if (!m_Stopped) {
				m_Stopped = true;
				m_StopTime = Time.time;
			}
		}

		// Systems on the active descendants of this object.
		System.Collections.Generic.List<ParticleSystem> Children()
		{
			System.Collections.Generic.List<ParticleSystem> found = new System.Collections.Generic.List<ParticleSystem>();
			Collect(transform, found);
			return found;
		}

		static void Collect(Transform parent, System.Collections.Generic.List<ParticleSystem> found)
		{
			for (int i = 0; i < parent.childCount; i++) {
				Transform child = parent.GetChild(i);
				if (!child.gameObject.activeInHierarchy) {
					continue;
				}
				ParticleSystem system = child.gameObject.GetComponent<ParticleSystem>();
				if (system != null) {
					found.Add(system);
				}
				Collect(child, found);
			}
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
	}
}
