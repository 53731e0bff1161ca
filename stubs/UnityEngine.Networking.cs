// Stand-in for UnityEngine.Networking: a request is handed to the licence-server stand-in (LicenseServer.cs).
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequest
    {
        string url;
        WWWForm form;
        public bool isDone, isNetworkError, isHttpError;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest { url = uri, form = formData };
        }

        public void SendWebRequest()
        {
            // Unlike Unity's asynchronous send, this stub answers at once and returns nothing.
            downloadHandler.text = LicenseServer.Answer(url, form.fields);
            isDone = true;
        }
    }
}
