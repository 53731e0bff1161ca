#if UNITY_EDITOR
using UnityEngine;
using UnityEditor;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine.Networking;

[InitializeOnLoad]
public class DalveVia_SplashScreen : EditorWindow
{
    bool isEncrypted = true;
    string licenseKey = "";
    string placeholder = "Enter your license key here...";
    bool isLicenseValid = false;
    bool checkedLicense = false;
    string destinationFolderPath = "Assets/!!!EncryptedBeerBear";
    List<EncryptedFileInfo> fileMappings = new List<EncryptedFileInfo>();

    static bool hasBeenOpenedThisSession = false;

    static DalveVia_SplashScreen()
    {
        // Subscribed the method to the update event to display the splash screen on the first update tick
        EditorApplication.update -= DoSplashScreen;
        EditorApplication.update += DoSplashScreen;
    }

    static void DoSplashScreen()
    {
        // Remove subscription to only do this once per start
        EditorApplication.update -= DoSplashScreen;

        if (EditorApplication.isPlaying)
            return;

        if (!hasBeenOpenedThisSession)
        {
            OpenSplashScreen();
            hasBeenOpenedThisSession = true;
        }
    }

    [MenuItem("BeerBear/Splash Screen")]
    public static void OpenSplashScreen()
    {
        GetWindow<DalveVia_SplashScreen>(true);
    }

    public static void Open()
    {
        OpenSplashScreen();
    }

    public void OnEnable()
    {
        titleContent = new GUIContent("Thanks!");
        maxSize = new Vector2(387, 500);
        minSize = maxSize;

        isEncrypted = Directory.Exists(destinationFolderPath);

        headerStyle = new GUIStyle() { normal = { textColor = Color.white }, richText = true, fontSize = 12 };
    }
    static GUIStyle headerStyle;


    IEnumerator licenseVerification;
    LicensePurchase purchaseInfo;
    private void OnGUI()
    {
        Texture headerImage = (Texture)AssetDatabase.LoadAssetAtPath("Assets/!!!BeerBear/editor/bearHeader.png", typeof(Texture));
        GUILayout.Box(headerImage);
        GUILayout.Space(10);

        centeredLine("<size=18><b>Thank you for purchasing my avatar!</b></size>");

        GUILayout.Space(10);
        centeredLine("If you are updating an existing project, please delete the");
        centeredLine("'!!!BeerBear' folder and reimport the new package.");
        GUI.backgroundColor = Color.black;

        GUILayout.Space(25);
        centeredLine("<size=14><b>Make sure to install VRCFury into this project!</b></size>");
        GUILayout.Space(5);
        if (GUILayout.Button("DOWNLOAD VRCFURY"))
            Application.OpenURL("https://vrcfury.com/download");


        GUILayout.Space(25);

        if (isEncrypted)
        {
            GUILayout.Label("To access your content, activate your license.");
            GUILayout.Space(5);
            GUI.backgroundColor = Color.gray;

            bool controlIsFocused = GUIUtility.keyboardControl == GUIUtility.GetControlID(FocusType.Keyboard);
            GUIStyle myTextFieldStyle = controlIsFocused && string.IsNullOrEmpty(licenseKey) ? GUI.skin.GetStyle("TextField") : GUI.skin.textField;

            licenseKey = GUILayout.TextField(licenseKey, myTextFieldStyle);

            if (string.IsNullOrEmpty(licenseKey) && !controlIsFocused)
            {
                Rect myTextFieldRect = GUILayoutUtility.GetLastRect();
                EditorGUI.LabelField(myTextFieldRect, placeholder, new GUIStyle(GUI.skin.label) { fontStyle = FontStyle.Italic });
            }
            GUILayout.Space(5);
            if (GUILayout.Button("Activate"))
                if (!string.IsNullOrEmpty(licenseKey))
                    VerifyLicenseKey();

            if (checkedLicense)
                if (isLicenseValid)
                {
                    centeredLine("License is Valid for " + purchaseInfo.email);
                    fileMappings = new List<EncryptedFileInfo>();
                    if (Directory.Exists(destinationFolderPath)) DecryptBeerBear();
                }
                else
                {
                    centeredLine("License is <b>NOT</b> Valid!");
                    centeredLine("<size=8>Check license key.</size>");
                }
        }
        else
        {
            GUILayout.Label("License Activated : )");
        }

        GUILayout.Space(20);
        GUILayout.Label("  <b>Version " + "1.1d" + "</b>", headerStyle);
    }

    void centeredLine(string line)
    {
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label(line, headerStyle);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    [System.Serializable]
    class LicenseVerificationResponse
    {
        public bool success;
        public int uses;
        public LicensePurchase purchase;
    }

    [System.Serializable]
    class LicensePurchase
    {
        public string email;
    }

    void VerifyLicenseKey()
    {
        checkedLicense = true;
        // Create a WWWForm with the license key
        WWWForm form = new WWWForm();
        form.AddField("product_id", "YOUR_GUMROAD_PRODUCT_ID");
        form.AddField("license_key", licenseKey);

        // Create a UnityWebRequest with the URL and form data
        UnityWebRequest request = UnityWebRequest.Post("https://api.gumroad.com/v2/licenses/verify", form);
        request.SendWebRequest();

        // Wait for the request to finish
        while (!request.isDone)
        {
        }

        // Check for any errors
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError("License verification failed. Error: " + request.error);
        }
        else
        {
            // Parse the JSON response
            string jsonResponse = request.downloadHandler.text;
            LicenseVerificationResponse response = JsonUtility.FromJson<LicenseVerificationResponse>(jsonResponse);

            // Check the verification result
            if (response.success && response.purchase != null)
            {
                isLicenseValid = true;
                purchaseInfo = response.purchase;
            }
            else
            {
                isLicenseValid = false;
                Debug.LogWarning("License verification failed. License is invalid.");
            }
        }
    }

    void DecryptBeerBear()
    {
        string[] encryptedFiles = Directory.GetFiles(destinationFolderPath);
        int highestNumber = -1;
        string highestFilePath = "";

        // Find the file with the highest number
        foreach (string encryptedFile in encryptedFiles)
        {
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(encryptedFile);

            // Remove ".encrypted" portion if present
            if (fileNameWithoutExtension.EndsWith(".encrypted"))
                fileNameWithoutExtension = fileNameWithoutExtension.Substring(0, fileNameWithoutExtension.Length - ".encrypted".Length);

            int number;
            if (int.TryParse(fileNameWithoutExtension, out number))
            {
                if (number > highestNumber)
                {
                    highestNumber = number;
                    highestFilePath = encryptedFile;
                }
            }
        }

        if (highestNumber < 0)
        {
            Debug.Log("No encrypted files found in the '!!!EncryptedBeerBear' folder.");
            return;
        }

        // Read the JSON object from the JSON file
        string json = File.ReadAllText(highestFilePath);
        EncryptedFileInfoList fileInfoList = JsonUtility.FromJson<EncryptedFileInfoList>(json);
        fileMappings = fileInfoList.FileMappings;

        // Decrypt and rename the encrypted file with the highest number
        string decryptedFilePathWithHighestNumber = highestFilePath.Substring(0, highestFilePath.Length - ".encrypted".Length);
        DecryptFile(highestFilePath, decryptedFilePathWithHighestNumber);

        // Decrypt and move the rest of the files as specified in the file mappings
        foreach (EncryptedFileInfo fileInfo in fileMappings)
        {
            if (fileInfo.NewFileName != Path.GetFileName(highestFilePath))
            {
                DecryptAndMoveFile(fileInfo);
            }
        }

        // Delete all files in the '!!!EncryptedBeerBear' folder
        DeleteAllFilesInFolder(destinationFolderPath);

        // Delete the '!!!EncryptedBeerBear' folder
        if (Directory.Exists(destinationFolderPath))
        {
            Directory.Delete(destinationFolderPath);
            AssetDatabase.Refresh();
            Debug.Log("Decryption completed. '!!!EncryptedBeerBear' folder deleted.");
        }
    }

    void DecryptFile(string sourceFilePath, string destinationFilePath)
    {
        byte[] encryptedData = File.ReadAllBytes(sourceFilePath);

        File.WriteAllBytes(destinationFilePath, encryptedData);
    }

    void DecryptAndMoveFile(EncryptedFileInfo fileInfo)
    {
        string sourceFilePath = Path.Combine(destinationFolderPath, fileInfo.NewFileName);
        string destinationFilePath = fileInfo.OriginalFilePath;

        // Ensure the destination directory exists
        string destinationDirectory = Path.GetDirectoryName(destinationFilePath);
        if (!Directory.Exists(destinationDirectory))
        {
            Directory.CreateDirectory(destinationDirectory);
        }

        DecryptFile(sourceFilePath, destinationFilePath);
    }

    void DeleteAllFilesInFolder(string folderPath)
    {
        DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);

        // Delete all files within the folder
        foreach (FileInfo file in directoryInfo.GetFiles())
        {
            file.Delete();
        }

        // Delete all subfolders within the folder
        foreach (DirectoryInfo subfolder in directoryInfo.GetDirectories())
        {
            subfolder.Delete(true);
        }
    }

    [System.Serializable]
    public class EncryptedFileInfo
    {
        public string NewFileName;
        public string OriginalFilePath;

        public EncryptedFileInfo(string newFileName, string originalFilePath)
        {
            NewFileName = newFileName;
            OriginalFilePath = originalFilePath;
        }
    }

    [System.Serializable]
    public class EncryptedFileInfoList
    {
        public List<EncryptedFileInfo> FileMappings;

        public EncryptedFileInfoList(List<EncryptedFileInfo> fileMappings)
        {
            FileMappings = fileMappings;
        }
    }
}
#endif
