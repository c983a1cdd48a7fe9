/*
 * Static helpers for Android integrity checks. Initialize must run first; it creates the shared
 * Java plugin object that GetSignature and the two check methods call through, and Destroy
 * disposes it. The dex and native-library methods read files from the installed package instead,
 * returning a byte count or a lowercase hex hash.
 */
using UnityEngine;
using System.IO;
using System;
using System.Security.Cryptography;

public class AndroidNative
{
	#region Android Plugin

	// Android의 C# wrapper
	public static AndroidJavaObject obj = null;

	public static bool Initialize()
	{
		if (obj == null)
		{
			obj = new AndroidJavaObject("com.alroto.plugin.SignCheck");
		}

		if (obj == null)
		{
			return false;
		}

		return true;
	}

	public static void Destroy()
	{
		// Throws if Initialize never ran or Destroy already ran, because obj is then null.
		obj.Dispose();
		obj = null;
	}
	#endregion
	private static string signature = null;


	public static string GetSignature()
	{
		// The plugin's bytes become colon-separated uppercase hex pairs, so bytes 0A 1B give
		// "0A:1B". A null result returns a fixed message string instead.
		byte[] signature = obj.Call<byte[]>("GetSignature");
		if (signature == null) return "GetSignature is null";
		else return BitConverter.ToString(signature).Replace('-', ':');
	}

	public static string GetClassDex()
	{
		string url, path, apkName, key;
		url = "jar:file://";
		path = Application.dataPath;
		apkName = "!/";
		key = "classes.dex";
		// A jar:file URL into the APK at Application.dataPath that names its classes.dex entry.
		string dexURL = url + path + apkName + key;

		WWW apkWWW = new WWW(dexURL);
		// Busy-waits on the calling thread until the read finishes, so the frame blocks for the
		// whole read.
		while (!apkWWW.isDone) { }

		MD5 md5 = new MD5CryptoServiceProvider();
		// MD5 of the entry; each byte is written as two lowercase hex digits, giving 32
		// characters.
		byte[] output = md5.ComputeHash(apkWWW.bytes);

		// byte 배열을 string으로 변환
		var sBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < output.Length; i++)
		{
			sBuilder.Append(output[i].ToString("x2"));
		}
		return sBuilder.ToString();
	}

	public static int GetClassDexSize()
	{

		string url, path, apkName, key;
		url = "jar:file://";
		path = Application.dataPath;
		apkName = "!/";
		key = "classes.dex";

		string dexURL = url + path + apkName + key;
		WWW dexWWW = new WWW(dexURL);

		while (!dexWWW.isDone) { }
		return dexWWW.bytes.Length;
	}

	public static string GetNativeLib()
	{
		AndroidJavaClass actUnity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = actUnity.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject appInfo = currentActivity.Call<AndroidJavaObject>("getApplicationInfo");
		// Gets the app's native library directory from the current activity's ApplicationInfo over
		// JNI.
		string nativeLibraryDir = appInfo.Get<string>("nativeLibraryDir");

		string libFile = Path.Combine(nativeLibraryDir, "libunity.so");
		FileStream _FileStream = new FileStream(libFile, FileMode.Open, FileAccess.Read);
		SHA1CryptoServiceProvider provider = new SHA1CryptoServiceProvider();
		// SHA-1 over all of libunity.so, formatted below as 40 lowercase hex characters.
		byte[] context = provider.ComputeHash(_FileStream);
		_FileStream.Close();
		var sBuilder = new System.Text.StringBuilder();
		for (int i = 0; i < context.Length; i++)
		{
			sBuilder.Append(context[i].ToString("x2"));
		}
		return sBuilder.ToString();
	}

	public static bool CheckRooting()
	{
		// The Java plugin answers both checks, so Initialize must have run first.
		return obj.Call<bool>("CheckRooting");
    }

    public static bool CheckLuckyPatcher(string str)
    {
        return obj.Call<bool>("CheckLuckyPatcher", str);
    }
}
