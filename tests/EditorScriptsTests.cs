/*
 * Runs the editor scripts through the host's text commands inside a fresh temporary project folder
 * and checks what they print. xUnit makes a new instance for each test, so the constructor points
 * the working directory at a new folder and reloads the scripts, which closes every window, and
 * Dispose restores the directory and deletes the folder. Capture swaps standard output for a
 * string writer around an action, and Run sends commands through it. Clicks name controls by their
 * number in drawing order, so each number depends on what the window draws at that moment.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEditor;
using Xunit;

// One class, so that these tests, which change the working directory, run one at a time.
public class EditorScriptsTests : IDisposable
{
    readonly string home = Environment.CurrentDirectory;
    /// <summary>
    /// The stub AssetDatabase and relative paths resolve against the working directory, so each
    /// test works in its own empty folder.
    /// </summary>
    readonly string project = Directory.CreateTempSubdirectory().FullName;

    public EditorScriptsTests()
    {
        Environment.CurrentDirectory = project;
        EditorHost.Load(typeof(DalveVia.DalveVia_Help).Assembly);
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = home;
        Directory.Delete(project, true);
    }

    static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // The finally puts the real console back even when the action throws, so a failing test
        // doesn't swallow later output.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static string Run(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, EditorHost.Command));
    }

    [Fact]
    public void HelpFoldoutsShowTheirTextAndDiscordOpensItsUrl()
    {
        // Help draws Read More as its second control, so clicking 2 toggles it.
        Assert.Contains("[2] > Read More", Run("menu BeerBear/Help"));
        string open = Run("click 2");
        Assert.Contains("Base + Face Tracking + Beer + NSFW", open);
        Assert.DoesNotContain("Duplicate BeerBear parameter list", open);
        Assert.Contains("Duplicate BeerBear parameter list", Run("click 3"));
        Assert.Contains("Open URL: https://discord.gg/example-nsfw", Run("click 8"));
        // A second click on the same foldout closes it and hides its text again.
        Assert.DoesNotContain("Face Tracking + Beer", Run("click 2"));
    }

    [Fact]
    public void SplashOpensByItselfOnTheFirstTickOnly()
    {
        // The first tick is expected to open the splash window unasked; once Help is open, a
        // further tick must leave Help focused.
        Assert.Contains("=== Thanks! ===", Capture(() => { EditorHost.Tick(); EditorHost.Draw(0, 0, null); }));
        Run("menu BeerBear/Help");
        Assert.Contains("=== BeerBear Help ===", Capture(() => { EditorHost.Tick(); EditorHost.Draw(0, 0, null); }));
    }

    [Fact]
    public void SplashFromTheMenuSaysLicenseActivatedWithoutEncryptedAssets()
    {
        Directory.CreateDirectory("Assets/!!!BeerBear/editor");
        // Only existence matters: the stub AssetDatabase names a texture after any file that
        // exists, so one byte is enough.
        File.WriteAllBytes("Assets/!!!BeerBear/editor/bearHeader.png", new byte[] { 137 });
        string screen = Run("menu BeerBear/Splash Screen", "click 1");
        Assert.Contains("[image bearHeader]", screen);
        Assert.Contains("Thank you for purchasing my avatar!", screen);
        Assert.Contains("License Activated : )", screen);
        Assert.Contains("Version 1.1d", screen);
        Assert.Contains("Open URL: https://vrcfury.com/download", screen);
    }

    [Fact]
    public void ActivationSendsNothingForAnEmptyKeyAndTheServerRefusesAKey()
    {
        Directory.CreateDirectory("Assets/!!!EncryptedBeerBear");
        Assert.Contains("Enter your license key here...", Run("menu BeerBear/Splash Screen"));
        // With the key field still empty, the click must send no request.
        string empty = Run("click 3");
        Assert.DoesNotContain("POST", empty);
        Assert.DoesNotContain("Valid", empty);
        // Each command draws a fresh pass, so the typed key survives to the click only if the
        // window stores what TextField returned.
        string refused = Run("type 2 KEY-1", "click 3");
        // The stub server prints the form fields in order as name=value pairs joined by &, then
        // refuses the key.
        Assert.Contains("product_id=YOUR_GUMROAD_PRODUCT_ID&license_key=KEY-1", refused);
        Assert.Contains("Warning: License verification failed. License is invalid.", refused);
        Assert.Contains("License is NOT Valid!", refused);
    }

    [Fact]
    public void UnpackingCopiesEachMappedFileAndDeletesTheEncryptedFolder()
    {
        string folder = "Assets/!!!EncryptedBeerBear";
        Directory.CreateDirectory(folder);
        File.WriteAllText(folder + "/notes.txt", "not numbered");
        Run("menu BeerBear/Splash Screen");
        MethodInfo unpack = EditorWindow.focusedWindow.GetType().GetMethod("DecryptBeerBear", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Contains("No encrypted files found", Capture(() => unpack.Invoke(EditorWindow.focusedWindow, null)));
        Assert.True(Directory.Exists(folder));

        File.WriteAllBytes(folder + "/1.encrypted", new byte[] { 0, 1, 2, 255 });
        // The mapping sits in 2.encrypted and also maps that file itself; the test expects that
        // target not to be written.
        File.WriteAllText(folder + "/2.encrypted", "{\"FileMappings\":[{\"NewFileName\":\"1.encrypted\",\"OriginalFilePath\":\"Assets/!!!BeerBear/Models/bear.fbx\"},"
            + "{\"NewFileName\":\"2.encrypted\",\"OriginalFilePath\":\"Assets/map.json\"}]}");
        Assert.Contains("Decryption completed.", Capture(() => unpack.Invoke(EditorWindow.focusedWindow, null)));
        // The bytes must arrive unchanged at the mapped path, whose Models folder didn't exist
        // beforehand.
        Assert.Equal(new byte[] { 0, 1, 2, 255 }, File.ReadAllBytes("Assets/!!!BeerBear/Models/bear.fbx"));
        Assert.False(File.Exists("Assets/map.json"));
        Assert.False(Directory.Exists(folder));
    }
}
