// Stand-in for Unity's Application, textures, WWW and coroutine yields. No renderer is rebuilt:
// the screen is blank, and PNG files are read and written with the BigGustave package.
using System.IO;
using BigGustave;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }

		/// <summary>A folder under the working directory, so dataPath + "/.." is the working directory.</summary>
		public static string dataPath { get { return Directory.GetCurrentDirectory() + "/Data"; } }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(Directory.GetCurrentDirectory() + "/persistent").FullName; }
		}

		/// <summary>Writes the (blank) screen as a PNG into the working directory.</summary>
		public static void CaptureScreenshot(string fileName)
		{
			var screen = new Texture2D(Screen.width, Screen.height);
			screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			File.WriteAllBytes(fileName, screen.EncodeToPNG());
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private byte[] bgra;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			bgra = new byte[width * height * 4];
		}

		/// <summary>The screen is blank, so the pixels read are opaque black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int i = 3; i < bgra.Length; i += 4) bgra[i] = 255;
		}

		public void Apply()
		{
		}

		public byte[] EncodeToPNG()
		{
			return PngBuilder.FromBgra32Pixels(bgra, width, height, true).Save();
		}

		public bool LoadImage(byte[] data)
		{
			Png png = Png.Open(data);
			width = png.Width;
			height = png.Height;
			bgra = new byte[width * height * 4];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Pixel p = png.GetPixel(x, y);
					int i = (y * width + x) * 4;
					bgra[i] = p.B; bgra[i + 1] = p.G; bgra[i + 2] = p.R; bgra[i + 3] = p.A;
				}
			}
			return true;
		}
	}

	/// <summary>Reads a file:/// URL at once; a coroutine that yields it resumes next frame.</summary>
	public class WWW
	{
		public readonly Texture2D texture = new Texture2D(1, 1);

		public WWW(string url)
		{
			texture.LoadImage(File.ReadAllBytes("/" + url.Substring("file:///".Length).TrimStart('/')));
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}
}
