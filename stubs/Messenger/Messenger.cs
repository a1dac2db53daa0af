// Stand-in for the Messenger event hub: listeners added by name, called in order by Broadcast.
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback();

public static class Messenger
{
	private static readonly Dictionary<string, List<Callback>> listeners = new Dictionary<string, List<Callback>>();

	static Messenger()
	{
		Host.Cleared += () => listeners.Clear();
	}

	public static void AddListener(string eventType, Callback handler)
	{
		List<Callback> list;
		if( !listeners.TryGetValue( eventType, out list ) )
		{
			listeners[eventType] = list = new List<Callback>();
		}
		list.Add( handler );
	}

	/// <summary>
	/// Calls the listeners there were when the broadcast began; one added meanwhile waits for the
	/// next broadcast.
	/// </summary>
	public static void Broadcast(string eventType)
	{
		List<Callback> list;
		if( listeners.TryGetValue( eventType, out list ) )
		{
			foreach( var handler in list.ToArray() )
			{
				handler();
			}
		}
	}
}
