// Stand-in for the UniShare sharing and sign-in plug-in: Twitter only. No service is reached: it
// answers through its callbacks, refusing when the engine reports no network.
using System;
using UnityEngine;

namespace UniShare {
	public enum ReturnType { Success, Failed }

	public enum PlatformType { Twitter }

	public class ResponseResult {
		public ReturnType returnType;
		public PlatformType platformType;
		public string description;
	}

	public class Twitter {
		public static readonly Twitter instance = new Twitter();

		/// <summary>Set by Authorize; the host may clear it to sign out.</summary>
		public bool IsBinded { get; set; }
		public event Action<ResponseResult> OnCallBack;
		public event Action<PlatformType, bool> OnOauthCallBack;

		static bool Online { get { return Application.internetReachability != NetworkReachability.NotReachable; } }

		public void Authorize() {
			IsBinded = Online;
			OnOauthCallBack(PlatformType.Twitter, IsBinded);
		}

		public void Share(string text) {
			ResponseResult result = new ResponseResult { platformType = PlatformType.Twitter, returnType = ReturnType.Failed, description = "no network" };
			if (Online) {
				Console.WriteLine("Twitter: " + text);
				result.returnType = ReturnType.Success;
				result.description = string.Empty;
			}
			OnCallBack(result);
		}
	}
}
