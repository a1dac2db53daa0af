// Stand-in for the Flurry analytics plug-in (Analytics namespace): logs the session and each
// event, keeping them in Flurry.SessionStarted and Flurry.Events.
using System.Collections.Generic;
using UnityEngine;

namespace Analytics
{
	/// <summary>
	/// A plain holder of one T.
	/// </summary>
	public static class MonoSingleton<T> where T : class, new()
	{
		private static T instance;

		public static T Instance { get { return instance ?? (instance = new T()); } }
	}

	public enum LogLevel
	{
		CriticalOnly,
	}

	public interface IAnalytics
	{
		void SetLogLevel(LogLevel level);

		void StartSession(string apiKeyIOS, string apiKeyAndroid);

		void LogUserID(string userId);

		void LogEvent(string eventName);

		void LogEvent(string eventName, Dictionary<string, string> parameters);
	}

	public class Flurry : IAnalytics
	{
		public static bool SessionStarted;

		/// <summary>
		/// Events logged: the name, then " key=value" for each parameter.
		/// </summary>
		public static readonly List<string> Events = new List<string>();

		static Flurry()
		{
			Host.Cleared += () =>
			{
				SessionStarted = false;
				Events.Clear();
			};
		}

		public void SetLogLevel(LogLevel level) => Debug.Log( "Flurry: log level " + level );

		public void StartSession(string apiKeyIOS, string apiKeyAndroid)
		{
			SessionStarted = true;
			Debug.Log( "Flurry: session started" );
		}

		public void LogUserID(string userId) => Debug.Log( "Flurry: user " + userId );

		public void LogEvent(string eventName) => LogEvent( eventName, new Dictionary<string, string>() );

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			var e = eventName;
			foreach( var pair in parameters )
			{
				e += " " + pair.Key + "=" + pair.Value;
			}
			Events.Add( e );
			Debug.Log( "Flurry: " + e );
		}
	}
}
