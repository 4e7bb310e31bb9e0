// Stand-in for the ShareSDK plug-in and its social platforms, which can't be reached here. A share
// answers as the native side does: ShareResultShow with {"status":N} to the callback object.
using System.Collections;
using System.IO;
using UnityEngine;

public enum ShareType { Image }

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { Facebook, Twitter }

	public enum ResponseState { Success, Fail, Cancel }

	public delegate void ShareResultEvent (ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public delegate void AuthResultEvent (ResponseState state, PlatformType type, Hashtable error);

	public delegate void GetUserInfoResultEvent (ResponseState state, PlatformType type, Hashtable user, Hashtable error);

	public class ShareSDK
	{
		static string callbackObjectName;
		static bool opened;
		static Hashtable configs = new Hashtable ();

		public static void setCallbackObjectName (string name)
		{
			callbackObjectName = name;
		}

		public static void open (string appKey)
		{
			opened = true;
		}

		public static void setPlatformConfig (PlatformType type, Hashtable configInfo)
		{
			configs [type] = configInfo;
		}

		/// <summary>
		/// Status 1 when the SDK was opened, the platform configured and the image exists; else 2.
		/// </summary>
		public static void showShareView (PlatformType type, Hashtable content, ShareResultEvent resultHandler)
		{
			bool shared = opened && configs.ContainsKey (type) && File.Exists (content ["image"] as string);
			Engine.Print ("ShareSDK shares on " + type + ": " + content ["content"]);
			GameObject.Find (callbackObjectName)?.SendMessage ("ShareResultShow", MiniJSON.jsonEncode (new Hashtable { { "status", shared ? 1 : 2 } }));
			if (resultHandler != null)
				resultHandler (shared ? ResponseState.Success : ResponseState.Fail, type, content, Error (), true);
		}

		public static void authorize (PlatformType type, AuthResultEvent resultHandler)
		{
			resultHandler (ResponseState.Fail, type, Error ());
		}

		public static void getUserInfo (PlatformType type, GetUserInfoResultEvent resultHandler)
		{
			resultHandler (ResponseState.Fail, type, null, Error ());
		}

		static Hashtable Error ()
		{
			return new Hashtable { { "error_code", -1 }, { "error_msg", "no network here" } };
		}
	}
}
