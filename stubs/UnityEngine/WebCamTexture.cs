// Stand-in for the webcam (UnityEngine.WebCamTexture): a device, not rebuilt; one camera that gives a blank picture.
namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name;
	}

	public class WebCamTexture : Texture
	{
		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "stand-in camera" } }; } }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public Color[] GetPixels() { return new Color[width * height]; }
	}
}
