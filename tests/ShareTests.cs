/*
 * Drives the sticker book's photo options, the full-game purchase, the store callbacks and the
 * game-service button through the running game under xUnit. Tests that switch Application.platform
 * to reach the desktop or iPhone path put it back in a finally block. Helpers write image files
 * into a per-run temporary folder, open the options screen, read the panel depth and the page
 * photo, and capture console output, since alerts and opened addresses are only printed.
 * Membership in the "game" collection makes xUnit run these tests one at a time, which they rely
 * on because they share one scene, the save data and the static platform value.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The sticker book's photo options: a photo as the page, saving, mailing, posting; buying the full game; the game service.</summary>
[Collection("game")]
public class ShareTests
{
    /// <summary>
    /// One folder per run under the system temp path; the Guid in "N" format (32 hex digits, no
    /// hyphens) keeps separate runs from sharing files.
    /// </summary>
    static readonly string folder = Path.Combine(Path.GetTempPath(), "share-tests-" + Guid.NewGuid().ToString("N"));

    // A 4x3 PNG header, all the stand-in reads of an image; and a file that is no image.
    static string Picture(string name, bool isImage)
    {
        // CreateDirectory does nothing when the folder already exists, so each call may make it.
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, name);
        // The non-image case is 30 zero bytes: a file that exists and can be chosen but that no
        // image loader accepts.
        File.WriteAllBytes(path, isImage ? Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAD") : new byte[30]);
        // Returns the full path, which tests pass to the file browser answer or the iPhone picker
        // event.
        return path;
    }

    // Opens the sticker book (its panel slides open), then the photo options on the given platform.
    static void OpenOptions(RuntimePlatform _platform)
    {
        GameWorld.GoTo(GameScreenEnum.StickerBook);
        // Checks that the panel starts open, so a later assertion that the camera button closed it
        // means something.
        Assert.True(GameObject.Find("ExpandButton").GetComponent<EditorPanelInputProcessor>().PanelIsOpen);
        // The platform is set after reaching the book but before the tap, so the options screen is
        // built for that platform; on the host platform it has no SendEmail button, while the
        // iPhone one does.
        Application.platform = _platform;
        GameWorld.Tap("CameraButton");
        // The options GUI object being present is how every test here tells that the options are
        // showing.
        Assert.NotNull(GameObject.Find("EditorOptionsGUIFacebook"));
    }

    /// <summary>
    /// The iPhone picker pushes the panel back by 1000 on z while it is up; tests compare this
    /// value with one read before the tap.
    /// </summary>
    static float PanelZ()
    {
        return GameObject.Find("EditorPanel").transform.localPosition.z;
    }

    /// <summary>
    /// Null when no photoBackground object exists, that is, before any photo has become the page.
    /// </summary>
    static Texture Photo()
    {
        GameObject photo = GameObject.Find("photoBackground");
        return photo == null ? null : photo.renderer.material.mainTexture;
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter so messages printed during the action (alerts, opened
    /// addresses, store requests) can be asserted on.
    /// </summary>
    static string Printed(Action _action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            _action();
        }
        finally
        {
            // Restored in finally so a throwing action does not leave later tests printing into
            // this writer.
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    [Fact]
    public void TheCameraButtonClosesTheStickerPanelAndShowsTheOptionsUntilBack()
    {
        // Uses the host platform, so this is the desktop options screen.
        OpenOptions(Application.platform);
        Assert.False(GameObject.Find("ExpandButton").GetComponent<EditorPanelInputProcessor>().PanelIsOpen);
        Assert.Null(GameObject.Find("SendEmail"));
        Assert.NotNull(GameObject.Find("TakePhoto"));
        // Back closes the options and brings the camera button back.
        GameWorld.Tap("Back");
        Assert.Null(GameObject.Find("EditorOptionsGUIFacebook"));
        Assert.NotNull(GameObject.Find("CameraButton"));
    }

    [Fact]
    public void OnDesktopAChosenImageFileBecomesThePageAndACancelOrABadFileChangesNothing()
    {
        // The finally re-enables input so that a failure midway does not leave later tests in the
        // collection with input off.
        try
        {
            OpenOptions(Application.platform);
            float panelZ = PanelZ();
            GameWorld.Tap("TakePhoto");
            // On desktop, TakePhoto opens the file browser in Open mode.
            Assert.Equal(FileBrowser.WindowKind.Open, FileBrowser.Open.windowKind);
            GameWorld.Tap("Back");
            Assert.NotNull(GameObject.Find("EditorOptionsGUIFacebook"));
            // Leaving with Back did not close the browser; answering null is a cancel and must
            // leave the options as they were.
            FileBrowser.Open.Answer(null);
            GameWorld.Tap("TakePhoto");
            // A file that is not an image: after the load time there is still no photo and the
            // panel depth has not changed.
            FileBrowser.Open.Answer(Picture("bad.png", false));
            EngineHost.RunSeconds(1.5f);
            Assert.Null(Photo());
            Assert.Equal(panelZ, PanelZ());

            GameWorld.Tap("TakePhoto");
            FileBrowser.Open.Answer(Picture("photo.png", true));
            EngineHost.RunSeconds(1.5f);
            // The width of 4 comes from the header written by Picture; the scale is fixed at 1024
            // by 768 whatever the image size.
            Assert.Equal(4, Photo().width);
            Assert.Equal(new Vector3(1024, 1, 768), GameObject.Find("photoBackground").transform.localScale);
            // A loaded photo closes the options; the camera button opens them again.
            Assert.Null(GameObject.Find("EditorOptionsGUIFacebook"));
            GameWorld.Tap("CameraButton");
            Assert.NotNull(GameObject.Find("EditorOptionsGUIFacebook"));
        }
        finally
        {
            InputManager.SetInputEnabled(true);
        }
    }

    [Fact]
    public void OnAnUnlockedIphoneThePickerHidesTheGuiUntilAPhotoACancelOrAFailedLoad()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            // An unlocked save; a locked one would show the purchase nag instead of the picker.
            GameWorld.LoadSave(false);
            OpenOptions(RuntimePlatform.IPhonePlayer);
            float panelZ = PanelZ();
            // The good picture is answered last so the assertions after the loop see it; "cancel"
            // is a marker, not a path.
            foreach (string answer in new[] { "cancel", Picture("bad.png", false), Picture("photo.png", true) })
            {
                GameWorld.Tap("TakePhoto");
                // While the picker is up the panel sits 1000 further back on z, and every outcome,
                // cancel or failed load included, must bring it back.
                Assert.Equal(panelZ + 1000, PanelZ());
                if (answer == "cancel")
                {
                    EtceteraManager.RaiseImagePickerCancelled();
                }
                else
                {
                    EtceteraManager.RaiseImagePickerChoseImage(answer);
                }
                EngineHost.RunSeconds(1.5f);
                Assert.Equal(panelZ, PanelZ());
            }
            // Height 3 from the header confirms the last answer, the valid image, became the page.
            Assert.Equal(3, Photo().height);
            Assert.Null(GameObject.Find("EditorOptionsGUIFacebook"));
        }
        finally
        {
            Application.platform = platform;
            InputManager.SetInputEnabled(true);
        }
    }

    [Fact]
    public void OnALockedIphoneTakePhotoNagsAndTheRefusedPurchaseKeepsTheLock()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            // A locked save, so TakePhoto nags instead of opening the picker.
            GameWorld.LoadSave(true);
            OpenOptions(RuntimePlatform.IPhonePlayer);
            GameWorld.Tap("TakePhoto");
            EngineHost.RunSeconds(1f);
            Assert.NotNull(GameObject.Find("NagDialog(Clone)"));
            // The store refuses by default, so the nag closes and the game stays locked.
            GameWorld.Tap("Purchase");
            Assert.Null(GameObject.Find("NagDialog(Clone)"));
            Assert.True(GameSaveManager.IsGameLocked());
            GameWorld.Tap("Back");
            Assert.Null(GameObject.Find("EditorOptionsGUIFacebook"));
        }
        finally
        {
            Application.platform = platform;
            // Back to an unlocked save for the tests that follow.
            GameWorld.LoadSave(false);
        }
    }

    [Fact]
    public void TheSavedPictureIsAFileOnDesktopAndInTheAlbumOnIphone()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            OpenOptions(platform);
            float panelZ = PanelZ();
            // The "saved" subfolder does not exist yet, so the save must create it.
            string path = Path.Combine(folder, "saved", "page.png");
            // Appending a name to an existing file's path gives a path whose folder is a file, so
            // no write there can succeed.
            string unwritable = Path.Combine(Picture("photo.png", true), "page.png");
            GameWorld.Tap("SaveImage");
            Assert.Equal(FileBrowser.WindowKind.Save, FileBrowser.Open.windowKind);
            FileBrowser.Open.Answer(unwritable);
            EngineHost.RunSeconds(1f);
            // The failed save writes nothing and leaves the panel where it was.
            Assert.False(File.Exists(unwritable));
            Assert.Equal(panelZ, PanelZ());
            GameWorld.Tap("SaveImage");
            FileBrowser.Open.Answer(path);
            EngineHost.RunSeconds(1f);
            Assert.True(File.Exists(path));
            Assert.Equal(panelZ, PanelZ());
            GameWorld.Tap("Back");
            Assert.Null(GameObject.Find("EditorOptionsGUIFacebook"));

            OpenOptions(RuntimePlatform.IPhonePlayer);
            // On iPhone the picture goes to the persistent data path; deleting it first makes the
            // Exists check prove this save wrote it.
            string album = Application.persistentDataPath + "/PeldelinPicture.png";
            File.Delete(album);
            GameWorld.Tap("SaveImage");
            EngineHost.RunSeconds(1f);
            Assert.True(File.Exists(album));
            // The last path recorded as sent to the photo album must be this file.
            Assert.Equal(album, EtceteraBinding.SavedToPhotoAlbum[EtceteraBinding.SavedToPhotoAlbum.Count - 1]);
            Assert.Equal(panelZ, PanelZ());
        }
        finally
        {
            Application.platform = platform;
            InputManager.SetInputEnabled(true);
        }
    }

    [Fact]
    public void OnIphoneWithNoMailTheAlertShowsAndOnlyASentMailIsCounted()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            OpenOptions(RuntimePlatform.IPhonePlayer);
            int sent = GameSaveManager.GetEmailsSentCount();
            // With no mail account the tap prints an alert rather than opening a composer.
            Assert.Contains("Alert: No Mail", Printed(() => GameWorld.Tap("SendEmail")));
            // Only the "Sent" result adds to the saved count; "Cancelled" must leave it.
            EtceteraManager.RaiseMailComposerFinished("Cancelled");
            EtceteraManager.RaiseMailComposerFinished("Sent");
            Assert.Equal(sent + 1, GameSaveManager.GetEmailsSentCount());
        }
        finally
        {
            Application.platform = platform;
        }
    }

    [Fact]
    public void PostingLeavesFullScreenForTheFeedAddressOnDesktopAndAsksOnALoggedInIphone()
    {
        RuntimePlatform platform = Application.platform;
        // Read before the try so the finally can restore them.
        GameObject launch = GameObject.Find("GameLaunchManager");
        MinimizeInputProcessor minimize = GameObject.Find("MinimizeFullScreen").GetComponent<MinimizeInputProcessor>();
        bool fullScreen = Screen.fullScreen;
        try
        {
            OpenOptions(platform);
            // Full screen is forced on so the test can see posting leave it.
            Screen.fullScreen = true;
            string printed = Printed(() => GameWorld.Tap("PostFacebook"));
            // On desktop, posting opens the feed dialog address through OpenURL, with spaces
            // encoded as %20.
            Assert.Contains("OpenURL: http://www.facebook.com/dialog/feed?app_id=&link=http://localhost/&name=Tile%20Puzzle&caption=A%20tile%20puzzle%20with%20a%20sticker%20book&description=My%20sticker%20page&picture=http://localhost/icon.png&", printed);
            Assert.False(Screen.fullScreen);
            // The minimize processor is flagged to go back to full screen; clearing the flag keeps
            // it from acting later in the test.
            Assert.True(minimize.toggleFullscreen);
            minimize.toggleFullscreen = false;

            Application.platform = RuntimePlatform.IPhonePlayer;
            // Simulates a login callback; RequireReceiver makes Unity log an error if no component
            // handles the message.
            launch.SendMessage("onFacebookLogin", string.Empty, SendMessageOptions.RequireReceiver);
            // First pass answers Yes and second No; either answer must close the dialog.
            for (int i = 0; i < 2; i++)
            {
                GameWorld.Tap("PostFacebook");
                Assert.NotNull(GameObject.Find("PostPictureToWallDialog(Clone)"));
                GameWorld.Tap(i == 0 ? "Yes" : "No");
                Assert.Null(GameObject.Find("PostPictureToWallDialog(Clone)"));
            }
        }
        finally
        {
            Application.platform = platform;
            // Logs out and restores full screen so later tests start from the host's settings.
            launch.SendMessage("onFacebookLogout", string.Empty, SendMessageOptions.RequireReceiver);
            minimize.toggleFullscreen = false;
            Screen.fullScreen = fullScreen;
        }
    }

    [Fact]
    public void TheUnlockButtonIsRefusedByTheStoreUntilATestPaysAndThenTheFullGameOpens()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            // A locked save, so the locked level select with its unlock button is shown.
            GameWorld.LoadSave(true);
            // The store refuses by default, on the host platform and on iPhone alike.
            foreach (RuntimePlatform refusing in new[] { platform, RuntimePlatform.IPhonePlayer })
            {
                GameWorld.GoTo(GameScreenEnum.LockedLevelSelect);
                Application.platform = refusing;
                GameWorld.Tap("UnlockGameButton");
                Assert.True(GameSaveManager.IsGameLocked());
                // Back on the host platform, tapping a level must still open its information
                // panel: the refused purchase left the screen working.
                Application.platform = platform;
                GameWorld.Tap("Level_1");
                Assert.True(GameObject.Find("LevelSelectBackground").GetComponent<LevelSelectInformation>().PanelIsOpen);
            }

            GameWorld.GoTo(GameScreenEnum.LockedLevelSelect);
            Application.platform = RuntimePlatform.IPhonePlayer;
            // Only this purchase succeeds; the finally resets the flag whatever happens.
            StoreKit.NextPurchaseSucceeds = true;
            GameWorld.Tap("UnlockGameButton");
            // Four seconds cover the purchase and the screen change to the unlocked level select.
            EngineHost.RunSeconds(4f);
            Assert.False(GameSaveManager.IsGameLocked());
            Assert.Equal(GameScreenEnum.LevelSelect, GameManager.CurrentGameScreen);
            Assert.Equal("LevelSelectGUI(Clone)", GameWorld.Screen("GuiParent").name);
            // The newest confirmed transaction must carry the "transaction-" prefix.
            Assert.StartsWith("transaction-", StoreKit.ConfirmedTransactions[StoreKit.ConfirmedTransactions.Count - 1]);
        }
        finally
        {
            StoreKit.NextPurchaseSucceeds = false;
            Application.platform = platform;
            GameWorld.LoadSave(false);
        }
    }

    [Fact]
    public void TheStoresFailuresAreRetriedUntilTheProductIsRejectedAndOnlyRealPurchaseErrorsAlert()
    {
        RuntimePlatform platform = Application.platform;
        StoreKitCallbackProcessor store = GameObject.Find("SceneManagers").GetComponent<StoreKitCallbackProcessor>();
        try
        {
            Application.platform = RuntimePlatform.IPhonePlayer;
            // While the product is not known, a failed product request prints a new request, i.e.
            // it is retried.
            Assert.Contains("StoreKit: product data requested", Printed(() => store.ProductDataRequestFailed(SKErrorCode.UNKNOWN, "offline")));
            // A reply with no products and the id listed as invalid marks the product rejected,
            // after which failures are no longer retried.
            store.ProductDataRequestSuccessful(new SKProduct[0], new[] { "unknown id" });
            Assert.DoesNotContain("StoreKit", Printed(() => store.ProductDataRequestFailed(SKErrorCode.UNKNOWN, "offline")));

            // A cancelled payment prints no alert; any other purchase error does.
            Assert.DoesNotContain("Alert", Printed(() => store.PurchaseFailed("id", 1, SKErrorCode.PAYMENT_CANCELLED, "cancelled")));
            Assert.Contains("Alert:  / The purchase could not be completed.", Printed(() => store.PurchaseFailed("id", 1, SKErrorCode.UNKNOWN, "lost")));
        }
        finally
        {
            Application.platform = platform;
        }
    }

    [Fact]
    public void TheGameServiceTakesAchievementsByIdAndItsButtonShowsOnlyOnTheDevices()
    {
        RuntimePlatform platform = Application.platform;
        try
        {
            GameWorld.GoTo(GameScreenEnum.MainMenu);
            // On the host platform the main menu has no game-service button.
            Assert.Null(GameObject.Find("OpenFeintButton"));
            Application.platform = RuntimePlatform.IPhonePlayer;
            // The menu is entered again after the platform change so the button is built.
            GameWorld.GoTo(GameScreenEnum.MainMenu);
            int launches = OpenFeint.DashboardLaunches;
            GameWorld.Tap("OpenFeintButton");
            Assert.Equal(launches + 1, OpenFeint.DashboardLaunches);

            GameWorld.Tap("StoryButton");
            EngineHost.RunSeconds(4f);
            // Cleared so only the achievements from this level tap are compared.
            OpenFeint.UnlockedAchievements.Clear();
            GameWorld.Tap("Level_1");
            Assert.Equal(new long[] { 1398382L }, OpenFeint.UnlockedAchievements);
        }
        finally
        {
            Application.platform = platform;
        }
    }
}
