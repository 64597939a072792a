using ALTAVEX.Level;
using ALTAVEX.UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as Unity would load it: the main camera with the music's audio
/// source, the root canvas with its UI camera, and the level manager.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();

        GameObject rootCanvas = new GameObject("RootCanvas");
        rootCanvas.AddComponent<RectTransform>();
        rootCanvas.AddComponent<Canvas>();
        rootCanvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        rootCanvas.AddComponent<GraphicRaycaster>();
        rootCanvas.AddComponent<UIScriptableCanvas>();
        GameObject uiCamera = new GameObject("UICamera");
        uiCamera.transform.SetParent(rootCanvas.transform);
        uiCamera.AddComponent<Camera>();

        new GameObject("LevelManager").AddComponent<LevelManager>();
    }
}
