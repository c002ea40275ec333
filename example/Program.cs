using System;
using System.IO;
using QuariNex;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and the game's boot, then opens the window types given on
/// the command line. Run it from the repository root: dotnet run --project example -- 8011
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string strRoot = Directory.GetCurrentDirectory();
        Application.dataPath = strRoot + "/Assets";
        QuariNexPath.SetDataPath(strRoot + "/data");

        GameObject goCamera = new GameObject("Main Camera");
        goCamera.tag = "MainCamera";
        goCamera.AddComponent<Camera>();

        WindowManager winMgr = WindowManager.Instance;
        new GameObject("Ui3dModelHelper").AddComponent<Ui3dModelHelper>();
        new WindowCommon().Init();

        foreach (string strArg in args)
        {
            winMgr.ShowWindow(int.Parse(strArg));
        }
        for (int i = 0; i < 3; i++)
        {
            Application.RunFrame(1f / 30f);
        }

        Console.WriteLine("GRoot children:");
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            Console.WriteLine("  " + GRoot.inst.GetChildAt(i).gameObjectName);
        }
        Console.WriteLine("Open windows:");
        foreach (string strArg in args)
        {
            WindowBase<GComponent> win = winMgr.GetWindow(int.Parse(strArg));
            if (win != null)
            {
                Console.WriteLine("  " + strArg + " " + win.GetComponentName());
            }
        }
    }
}
