/*
 * Exercises texture loading through a coroutine, clicks on 3D models and drag rotation, driving
 * each through frames of the shared host. Input.mousePosition sets the mouse. ReleaseMouseButton
 * takes effect only during the next frame that Host.Frames runs. Clicks are aimed by projecting
 * world points through Camera.main, the camera Host created.
 */
using System.IO;
using QuariNex;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8 to 10: texture loading, 3D model clicks and touch-rotate.</summary>
public class ModelTests
{
    public ModelTests()
    {
        Host.Init();
    }

    [Fact]
    public void TextureLoaderFillsTheLoaderOnceTheFileIsRead()
    {
        string png = Host.Data + "/pic.png";
        // Written straight to disk; the assertions below expect the loader to read a width of 3
        // and a height of 2 from these bytes.
        byte[] bytes = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 3, 0, 0, 0, 2 };
        File.WriteAllBytes(png, bytes);
        GLoader loader = new GLoader();
        GLoader missing = new GLoader();
        // Coroutines advance only when a frame steps them, so nothing is loaded yet. One frame
        // loads the existing file. The missing file gives empty bytes and leaves its loader
        // without a texture.
        Host.Manager.StartCoroutine(TextureLoader.GetTexrture2DFromPath(loader, png, 1, 1));
        Host.Manager.StartCoroutine(TextureLoader.GetTexrture2DFromPath(missing, png + ".none", 1, 1));
        Assert.Null(loader.texture);
        Host.Frames();
        Assert.Equal(3, loader.texture.nativeTexture.width);
        Assert.Equal(2, loader.texture.nativeTexture.height);
        Assert.Null(missing.texture);
    }

    static GameObject NewModel(out int[] clicks, Ui3dEventCallback then = null)
    {
        // A mesh at z = 10, registered through a Ui3dModel whose OnClick counts the hits.
        GameObject go = new GameObject("Model");
        go.AddComponent<MeshFilter>();
        go.transform.position = new Vector3(0f, 0f, 10f);
        // A lambda cannot capture an out parameter, so the count lives in a one-element array
        // shared by the caller and the callback.
        int[] count = clicks = new int[1];
        new Ui3dModel { Target = go }.OnClick.Add(() => { count[0]++; then?.Invoke(); });
        return go;
    }

    static void ClickAt(Vector3 world)
    {
        // Projects the world point to the screen, then releases the button, which counts only
        // during the frame run next.
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.ReleaseMouseButton(0);
        Host.Frames();
    }

    [Fact]
    public void ReleasingTheMouseOverAModelCallsItsClick()
    {
        // The event manager is shared, so models left by earlier tests are cleared first.
        Ui3dEventManager.Instance().ClearEventListener();
        GameObject added = null;
        // The first click on go registers one more model from inside its own callback.
        GameObject go = NewModel(out int[] clicks, () => added = added ?? NewModel(out int[] _));
        GameObject next = NewModel(out int[] nextClicks);
        Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
        // Hovering without a release gives no click.
        Host.Frames();
        Assert.Equal(0, clicks[0]);
        ClickAt(go.transform.position);
        Assert.Equal(1, clicks[0]);
        // A model registered by a click callback does not stop the dispatch to the others.
        Assert.Equal(1, nextClicks[0]);
        Ui3dEventManager.Instance().ClearEventListener();
        Object.Destroy(go);
        Object.Destroy(next);
        Object.Destroy(added);
    }

    [Fact]
    public void ClicksMissBeyondTheScaledMeshAndStopWhenCleared()
    {
        Ui3dEventManager.Instance().ClearEventListener();
        GameObject go = NewModel(out int[] clicks);
        // A point 0.8 units off centre lies outside the unscaled mesh but inside it at twice the
        // scale, so the hit test uses the scaled bounds.
        ClickAt(new Vector3(0.8f, 0f, 10f));
        Assert.Equal(0, clicks[0]);
        go.transform.localScale = new Vector3(2f, 2f, 2f);
        ClickAt(new Vector3(0.8f, 0f, 10f));
        Assert.Equal(1, clicks[0]);
        // After clearing, a click right on the model reaches no listener.
        Ui3dEventManager.Instance().ClearEventListener();
        ClickAt(go.transform.position);
        Assert.Equal(1, clicks[0]);
        Object.Destroy(go);
    }

    [Fact]
    public void TouchRotateTurnsWithTheMouseUntilRelease()
    {
        GameObject go = new GameObject("Role");
        UITouchRotate rotate = go.AddComponent<UITouchRotate>();
        // At speed 2, each pixel of rightward mouse movement turns y by minus 2 degrees.
        rotate.SetRotateSpeed(2f);
        Input.mousePosition = new Vector3(100f, 100f, 0f);
        Host.Frames();
        // The frame after isTouchBegin takes the current mouse position as the start. Moving 10 px
        // right then turns y by -20, which reads back as 340.
        rotate.isTouchBegin = true;
        Host.Frames();
        Input.mousePosition = new Vector3(110f, 100f, 0f);
        Host.Frames();
        Assert.Equal(340f, go.transform.eulerAngles.y, 2);
        // The release frame ends the touch, so the later move to x 150 leaves the angle at 340.
        Input.ReleaseMouseButton(0);
        Host.Frames();
        Assert.False(rotate.isTouchBegin);
        Input.mousePosition = new Vector3(150f, 100f, 0f);
        Host.Frames();
        Assert.Equal(340f, go.transform.eulerAngles.y, 2);
        Object.Destroy(go);
    }
}
