/*
 * Coroutine that reads a local image through WWW; if any bytes arrive they are decoded into the
 * loader's texture, and LoadImage replaces the given width and height with the image's own size.
 */
using System.Collections;
using UnityEngine;
using QuariNex;

public class TextureLoader
{
	public static IEnumerator GetTexrture2DFromPath(QuariNex.GLoader loader, string imgPath, int width, int height)
	{
		if (!imgPath.Contains("file://"))
		{
			imgPath = "file://" + imgPath;
		}
		var www = new WWW(imgPath);
		yield return www;
		Texture2D bgtex = new Texture2D(width, height);
		if(www.bytes != null && www.bytes.Length > 0)
        {
            ImageConversion.LoadImage(bgtex,www.bytes);
            loader.texture = new NTexture(bgtex);
        }
        else
        {
            Debug.Log("图片资源不存在");
        }
		www.Dispose();
	}
}
