/*
 * Replacement of the event messenger that MessengerHelper and the screens use: listeners by message
 * name, for messages with no argument or one typed argument. A broadcast with no listener does
 * nothing; Cleanup forgets every listener.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

public static class Messenger
{
	static Dictionary<string, Delegate> _eventTable = new Dictionary<string, Delegate>();

	static void Add(string eventType, Delegate handler)
	{
		_eventTable.TryGetValue(eventType, out Delegate d);
		_eventTable[eventType] = Delegate.Combine(d, handler);
	}

	static void Remove(string eventType, Delegate handler)
	{
		if (!_eventTable.TryGetValue(eventType, out Delegate d)) return;
		d = Delegate.Remove(d, handler);
		if (d == null) _eventTable.Remove(eventType);
		else _eventTable[eventType] = d;
	}

	public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }
	public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	public static void RemoveListener(string eventType, Callback handler) { Remove(eventType, handler); }
	public static void RemoveListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }

	public static void Broadcast(string eventType)
	{
		if (_eventTable.TryGetValue(eventType, out Delegate d)) ((Callback)d)();
	}

	public static void Broadcast<T>(string eventType, T arg1)
	{
		if (_eventTable.TryGetValue(eventType, out Delegate d)) ((Callback<T>)d)(arg1);
	}

	public static void Cleanup()
	{
		_eventTable.Clear();
	}
}
