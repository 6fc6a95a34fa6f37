/*
 * Holds serializable enemy data (a delay, a train-entry flag and a scene object) plus character
 * and transport contexts that are kept out of serialization. Each Get method prefers the context
 * found on a holder component of obj and falls back to the stored property value.
 */
using System;

using UnityEngine;
using Windows;

[Serializable]
public class Enemy
{
	public float delayTime;
	public bool enterTrain = true;
	public GameObject obj;
	
	[NonSerialized]
	private CharacterContext _context;

	[NonSerialized]
	private TransportContext _transportContext;
    
	public Enemy()
	{
	}

	public CharacterContext CharacterContext
	{
		get { return _context; }
		set { _context = value; }
	}

	public CharacterContext GetCharacterContext()
	{
		return GetContext<CharacterContext, CharacterHolder>(CharacterContext, obj);
	}

	public TransportContext TransportContext
	{
		get { return _transportContext; }
		set { _transportContext = value; }
	}

	public TransportContext GetTransportContext()
	{
		return GetContext<TransportContext, TransportHolder>(TransportContext, obj);
	}

	/// <summary>
	/// Returns the holder's Context only when go is non-null, carries a TContextHolder component,
	/// and that Context is non-null. In every other case, including a null go, it returns
	/// defaultValue, which may itself be null.
	/// </summary>
	private static TContext GetContext<TContext, TContextHolder>(TContext defaultValue, GameObject go) where TContext : BaseContext where TContextHolder : BaseHolder<TContext>
	{
		TContextHolder holder = null;
		if (go != null)
		{
			holder = go.GetComponent<TContextHolder>();
		}
		TContext result = holder != null ? holder.Context : null;
		if (result == null)
		{
			result = defaultValue;
		}
		return result;
	}
}
