/*
 * Shares content through the Android share sheet by building intents over the Java bridge. Both
 * paths first wait for the end of the frame, and for the screenshot this matters because
 * ReadPixels copies the finished frame. The score path sends plain text with the subject and
 * textBody fields through a chooser titled Share Via. The screenshot path saves the screen as a
 * timestamped PNG in persistent storage and sends a file URI to it with short fixed text. These
 * calls need an Android player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

public class SocialMediaManager : Singleton<SocialMediaManager>
{
    public string subject = "test subject";
    public string textBody = "text body";
    public Texture2D image;

    public void ShareScore()
    {
        StartCoroutine(Share());
    }

    public void ShareScreenshot()
    {
        StartCoroutine(PostScreenshot());
    }

    IEnumerator Share()
    {
        yield return new WaitForEndOfFrame();
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textBody);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); 
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }

    IEnumerator PostScreenshot()
    {
        yield return new WaitForEndOfFrame();
        // RGB24 stores no alpha channel, and the true argument asks for mipmaps.
        Texture2D SS = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, true);
        SS.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        SS.Apply();
        
        byte[] bytes = SS.EncodeToPNG();
        // The texture is destroyed as soon as it is encoded, since only the PNG bytes are written.
        Destroy(SS);
        // The name is the local time to the second, so two shots in the same second share a path
        // and the later write replaces the earlier file.
        string path = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss"));
        
        File.WriteAllBytes(path+".png", bytes);
        Debug.Log(path);

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        
        // File reference
        AndroidJavaClass uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject fileObject = uri.CallStatic<AndroidJavaObject>("parse", "file://" + path+".png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), fileObject);

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "msg");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "sub");
        // Of the two setType calls the later one counts, so the intent goes out as image/png.
        intentObject.Call<AndroidJavaObject>("setType", "image/png");

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // This intent is started directly, without the chooser the text share uses.
        currentActivity.Call("startActivity", intentObject);
    }
}
