/*
 * Builds the object tree the game expects at start, then lets ten seconds of game time run.
 * Everything hangs under one root object: a camera, four stage parents at z positions ever nearer
 * the camera, and objects carrying the managers, the platform check, the file window, the splash
 * and the launch components. These objects are active and in the scene, so each MonoBehaviour
 * added here gets Awake and OnEnable at once. Start comes on the first frame that Boot steps.
 */
using UnityEngine;

/// <summary>
/// The objects that the game's first scene holds, with the scene components the code expects there.
/// </summary>
public static class Scene
{
    public const float BootSeconds = 10f;

    public static void Build()
    {
        GameObject master = new GameObject("MasterSceneObject");

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        // The camera sits at z -500, and ScreenPointOf sees only points whose z is at least the
        // camera's, so the stage parents at 0 to -200 and the catcher at -400 are all visible.
        cameraObject.transform.position = new Vector3(0f, 0f, -500f);
        Camera camera = cameraObject.AddComponent<Camera>();
        // With half the screen height as the orthographic size, one world unit is one pixel: a
        // 768-high screen gives size 384 and spans y from -384 to 384, and at 1024 wide x spans
        // -512 to 512.
        camera.orthographicSize = Screen.height / 2f;
        camera.farClipPlane = 1000f;
        cameraObject.transform.parent = master.transform;

        // Each stage parent sits nearer the camera than the one before it, so a ray from the
        // camera meets the load screen, then the overlay, the puzzle and the GUI, in that order.
        AddChild(master, "GuiParent", 0f);
        AddChild(master, "PuzzleParent", -20f);
        AddChild(master, "GuiOverlayParent", -100f);
        AddChild(master, "LoadScreenParent", -200f);

        GameObject managers = AddChild(master, "SceneManagers", 0f);
        managers.AddComponent<KludgeYielder>();
        managers.AddComponent<GarbageCollector>();
        managers.AddComponent<InputManager>().cameraArray = new Camera[] { camera };

        AddChild(master, "GameSaveManager", 0f).AddComponent<GameSaveManager>();

        PlatformManagerBehavior platform = managers.AddComponent<PlatformManagerBehavior>();
        platform.minimumResolutionRequired = new Vector2(1024f, 768f);
        platform.disableOnThesePlatforms = new RuntimePlatform[] { RuntimePlatform.IPhonePlayer, RuntimePlatform.Android, RuntimePlatform.OSXWebPlayer, RuntimePlatform.WindowsWebPlayer };
        managers.AddComponent<StoreKitCallbackProcessor>();

        GameObject fileBrowser = AddChild(master, "FileBrowser", 0f);
        fileBrowser.AddComponent<FileBrowser>();
        fileBrowser.AddComponent<CgUniFileBrowserWrapper>();

        GameObject minimize = AddChild(master, "MinimizeFullScreen", 0f);
        // The collider covers the whole screen at z -400, nearer the camera than every stage
        // parent, so a ray cast from the camera reaches it before anything beneath it.
        minimize.AddComponent<BoxCollider>().size = new Vector3(Screen.width, Screen.height, 1f);
        minimize.transform.localPosition = new Vector3(0f, 0f, -400f);
        minimize.AddComponent<MinimizeInputProcessor>();

        GameObject splash = AddChild(master, "SplashScreen", -300f);
        GameObject image = AddChild(splash, "SplashImage", 0f);
        GameObject fader = AddChild(splash, "SplashFader", -1f);
        SplashScreenManager splashManager = splash.AddComponent<SplashScreenManager>();
        splashManager.imageObject = image.AddComponent<MeshRenderer>();
        splashManager.faderObject = fader.AddComponent<MeshRenderer>();
        splashManager.internalImages = new Texture[] { new Texture2D(1, 1, TextureFormat.RGB24, false), new Texture2D(1, 1, TextureFormat.RGB24, false) };

        GameObject launch = AddChild(master, "GameLaunchManager", 0f);
        FacebookIntegration facebook = launch.AddComponent<FacebookIntegration>();
        facebook.FacebookAppID = string.Empty;
        facebook.FacebookPermissions = new FacebookInterface.FacebookPermissions[] { FacebookInterface.FacebookPermissions.publish_stream };
        facebook.messageURL = PostString("Facebook_Message_URL");
        facebook.messageName = PostString("Facebook_Message_Name");
        facebook.messageCaption = PostString("Facebook_Message_Caption");
        facebook.messageDescription = PostString("Facebook_Message_Description");
        facebook.messagePictureURL = PostString("Facebook_Message_PictureURL");
        launch.AddComponent<FacebookCallbacks>();
        launch.AddComponent<GameLaunchManager>();
    }

    /// <summary>Builds the scene and runs the launch: splash screens, loading, main menu.</summary>
    public static void Boot()
    {
        Build();
        // RunSeconds(10) steps ceil(10 × 60) = 600 frames; with a timeScale of 1 that is ten
        // seconds of game time.
        EngineHost.RunSeconds(BootSeconds);
    }

    /// <summary>
    /// The parent must be set before the local position: setting the parent afterwards keeps the
    /// world position and would shift the local z by the parent's own z.
    /// </summary>
    private static GameObject AddChild(GameObject parent, string name, float z)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0f, 0f, z);
        return child;
    }

    /// <summary>
    /// The key goes into text as given; nothing is looked up here.
    /// </summary>
    private static FacebookIntegration.FacebookPostString PostString(string key)
    {
        FacebookIntegration.FacebookPostString postString = new FacebookIntegration.FacebookPostString();
        postString.text = key;
        return postString;
    }
}
