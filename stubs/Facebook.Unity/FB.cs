// Stand-in for the Facebook SDK for Unity (not the SDK): login, logout, sharing and the Graph
// picture request that the game makes. No network: each call prints what it was asked, a login
// succeeds as if the user accepted the dialog, and the picture is a blank placeholder texture.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IShareResult : IResult
	{
	}

	public enum HttpMethod
	{
		GET
	}

	internal class Result : IGraphResult, ILoginResult, IShareResult
	{
		public string Error { get; set; }
		public Texture2D Texture { get; set; }
	}

	public static class FB
	{
		public static bool IsLoggedIn { get; private set; }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Console.WriteLine("facebook: login (" + string.Join(", ", permissions) + ")");
			IsLoggedIn = true;
			callback?.Invoke(new Result());
		}

		public static void LogOut()
		{
			Console.WriteLine("facebook: logout");
			IsLoggedIn = false;
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			Console.WriteLine("facebook: share \"" + contentTitle + "\" " + contentDescription + " " + contentURL);
			callback?.Invoke(new Result());
		}

		/// <summary>
		/// Only "/me/picture" is known: a blank 50 x 50 texture while logged in, an Error otherwise.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Console.WriteLine("facebook: " + method + " " + query);
			Result result = new Result();
			if (!IsLoggedIn) { result.Error = "not logged in"; }
			else if (query != "/me/picture") { result.Error = "unknown query " + query; }
			else { result.Texture = new Texture2D(50, 50) { name = "facebook_avatar" }; }
			callback(result);
		}
	}
}
