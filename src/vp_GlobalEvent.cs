using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// The registry is keyed by name only. Every variant below shares the one Hashtable from
/// vp_GlobalEventInternal, so a name must always be used with the same number and types of
/// arguments. Reusing a name with different types makes the list cast throw InvalidCastException.
/// </summary>
public static class vp_GlobalEvent
{

	/// <summary>
	/// Each closed generic type has its own static field, but all of them refer to this same table.
	/// </summary>
	static Hashtable m_Callbacks = vp_GlobalEventInternal.Callbacks;


	/// <summary>
	/// registers a method (callback) for global event of name 'name'
	/// </summary>
	public static void Register(string name, vp_GlobalCallback callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		// The list is created on the first registration for a name. Registering the same callback
		// twice adds it twice, and it is then called twice per Send.
		List<vp_GlobalCallback> list = (List<vp_GlobalCallback>)m_Callbacks[name];
		if (list == null)
		{
			list = new List<vp_GlobalCallback>();
			m_Callbacks.Add(name, list);
		}

		list.Add(callback);

	}


	/// <summary>
	/// unregisters a method (callback) from global event of name 'name'
	/// </summary>
	public static void Unregister(string name, vp_GlobalCallback callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallback> list = (List<vp_GlobalCallback>)m_Callbacks[name];
		if (list != null)
		{
			// List.Remove drops only the first matching entry and does nothing if the callback is
			// absent. The list stays in the table even when it is empty.
			list.Remove(callback);
			return;
		}

		// This throws only when the name was never registered under any variant.
		throw vp_GlobalEventInternal.ShowUnregisterException(name);

	}


	/// <summary>
	/// sends a global event of name 'name', with any arguments
	/// specified in 'mode' by the sender. Normally, the sender will NOT get
	/// an error if the event name is not found (unless the sender specifically
	/// requires a listener by the REQUIRE_LISTENER argument). 'mode' values can be
	/// set both here and in the receiving end; if they are not set by the sender
	/// they will be overridden by any setting of the receiver.
	/// </summary>
	public static void Send(string name)
	{
		Send(name, vp_GlobalEventMode.DONT_REQUIRE_LISTENER);
	}


	/// <summary>
	/// same as method above but sender specifies 'mode' value
	/// </summary>
	public static void Send(string name, vp_GlobalEventMode mode)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		List<vp_GlobalCallback> list = (List<vp_GlobalCallback>)m_Callbacks[name];
		// An empty list still counts as a listener. Once a name has been registered,
		// REQUIRE_LISTENER never throws for it, even after every callback has been removed.
		if (list != null)
		{
			// Iterating over a snapshot lets callbacks register or unregister during dispatch.
			// Callbacks added during a Send run only from the next Send. An exception from a
			// callback stops the ones after it.
			foreach (vp_GlobalCallback callback in list.ToArray())
				callback();
			return;
		}

		if (mode == vp_GlobalEventMode.REQUIRE_LISTENER)
			throw vp_GlobalEventInternal.ShowSendException(name);

	}

}


/// <summary>
/// The same rules apply as in the class without type arguments, with one argument passed to every
/// callback.
/// </summary>
public static class vp_GlobalEvent<T>
{

	static Hashtable m_Callbacks = vp_GlobalEventInternal.Callbacks;

	
	/// <summary>
	/// registers a method (callback) for global event with argument type T
	/// </summary>
	public static void Register(string name, vp_GlobalCallback<T> callback)
	{
		
		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		// The cast throws if this name was first registered through a variant with different
		// argument types.
		List<vp_GlobalCallback<T>> list = (List<vp_GlobalCallback<T>>)m_Callbacks[name];
		if (list == null)
		{
			list = new List<vp_GlobalCallback<T>>();
			m_Callbacks.Add(name, list);
		}

		list.Add(callback);

	}


	/// <summary>
	/// unregisters a method (callback) from global event with argument type T
	/// </summary>
	public static void Unregister(string name, vp_GlobalCallback<T> callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallback<T>> list = (List<vp_GlobalCallback<T>>)m_Callbacks[name];
		if (list != null)
		{
			list.Remove(callback);
			return;
		}

		throw vp_GlobalEventInternal.ShowUnregisterException(name);

	}


	/// <summary>
	/// sends a global event of name 'name', with one argument of type T
	/// specified in 'mode' by the sender. Normally, the sender will NOT get
	/// an error if the event name is not found (unless the sender specifically
	/// requires a listener by the REQUIRE_LISTENER argument). 'mode' values can be
	/// set both here and in the receiving end; if they are not set by the sender
	/// they will be overridden by any setting of the receiver.
	/// </summary>
	public static void Send(string name, T arg1)
	{
		Send(name, arg1, vp_GlobalEventMode.DONT_REQUIRE_LISTENER);
	}


	/// <summary>
	/// same as method above but sender specifies 'mode' value
	/// </summary>
	public static void Send(string name, T arg1, vp_GlobalEventMode mode)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		// For a non-nullable value type T this comparison is never true, so only reference or
		// nullable arguments can be rejected.
		if (arg1 == null)
			throw new ArgumentNullException("arg1");

		List<vp_GlobalCallback<T>> list = (List<vp_GlobalCallback<T>>)m_Callbacks[name];
		if (list != null)
		{
			foreach (vp_GlobalCallback<T> callback in list.ToArray())
				callback(arg1);
			return;
		}

		if (mode == vp_GlobalEventMode.REQUIRE_LISTENER)
			throw vp_GlobalEventInternal.ShowSendException(name);

	}

}


/// <summary>
/// The same rules apply with two arguments, each checked for null before dispatch.
/// </summary>
public static class vp_GlobalEvent<T, U>
{

	static Hashtable m_Callbacks = vp_GlobalEventInternal.Callbacks;

	
	/// <summary>
	/// registers a method (callback) for global event with arguments T, U
	/// </summary>
	public static void Register(string name, vp_GlobalCallback<T, U> callback)
	{
		
		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallback<T, U>> list = (List<vp_GlobalCallback<T, U>>)m_Callbacks[name];
		if (list == null)
		{
			list = new List<vp_GlobalCallback<T, U>>();
			m_Callbacks.Add(name, list);
		}

		list.Add(callback);

	}


	/// <summary>
	/// unregisters a method (callback) from global event with arguments T, U
	/// </summary>
	public static void Unregister(string name, vp_GlobalCallback<T, U> callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallback<T, U>> list = (List<vp_GlobalCallback<T, U>>)m_Callbacks[name];
		if (list != null)
		{
			list.Remove(callback);
			return;
		}

		throw vp_GlobalEventInternal.ShowUnregisterException(name);

	}


	/// <summary>
	/// sends a global event of name 'name', with two arguments of type T and U
	/// specified in 'mode' by the sender. Normally, the sender will NOT get
	/// an error if the event name is not found (unless the sender specifically
	/// requires a listener by the REQUIRE_LISTENER argument). 'mode' values can be
	/// set both here and in the receiving end; if they are not set by the sender
	/// they will be overridden by any setting of the receiver.
	/// </summary>
	public static void Send(string name, T arg1, U arg2)
	{
		Send(name, arg1, arg2, vp_GlobalEventMode.DONT_REQUIRE_LISTENER);
	}


	/// <summary>
	/// same as method above but sender specifies 'mode' value
	/// </summary>
	public static void Send(string name, T arg1, U arg2, vp_GlobalEventMode mode)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (arg1 == null)
			throw new ArgumentNullException("arg1");

		if (arg2 == null)
			throw new ArgumentNullException("arg2");

		List<vp_GlobalCallback<T, U>> list = (List<vp_GlobalCallback<T, U>>)m_Callbacks[name];
		if (list != null)
		{
			foreach (vp_GlobalCallback<T, U> callback in list.ToArray())
				callback(arg1, arg2);
			return;
		}

		if (mode == vp_GlobalEventMode.REQUIRE_LISTENER)
			throw vp_GlobalEventInternal.ShowSendException(name);

	}

}


/// <summary>
/// The same rules apply with three arguments, each checked for null before dispatch.
/// </summary>
public static class vp_GlobalEvent<T, U, V>
{

	static Hashtable m_Callbacks = vp_GlobalEventInternal.Callbacks;

	
	/// <summary>
	/// registers a method (callback) for global event with arguments T, U, V
	/// </summary>
	public static void Register(string name, vp_GlobalCallback<T, U, V> callback)
	{
		
		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallback<T, U, V>> list = (List<vp_GlobalCallback<T, U, V>>)m_Callbacks[name];
		if (list == null)
		{
			list = new List<vp_GlobalCallback<T, U, V>>();
			m_Callbacks.Add(name, list);
		}

		list.Add(callback);

	}


	/// <summary>
	/// unregisters a method (callback) from global event with arguments T, U, V
	/// </summary>
	public static void Unregister(string name, vp_GlobalCallback<T, U, V> callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallback<T, U, V>> list = (List<vp_GlobalCallback<T, U, V>>)m_Callbacks[name];
		if (list != null)
		{
			list.Remove(callback);
			return;
		}

		throw vp_GlobalEventInternal.ShowUnregisterException(name);

	}


	/// <summary>
	/// sends a global event of name 'name', with three arguments of type T, U, V
	/// specified in 'mode' by the sender. Normally, the sender will NOT get
	/// an error if the event name is not found (unless the sender specifically
	/// requires a listener by the REQUIRE_LISTENER argument). 'mode' values can be
	/// set both here and in the receiving end; if they are not set by the sender
	/// they will be overridden by any setting of the receiver.
	/// </summary>
	public static void Send(string name, T arg1, U arg2, V arg3)
	{
		Send(name, arg1, arg2, arg3, vp_GlobalEventMode.DONT_REQUIRE_LISTENER);
	}


	/// <summary>
	/// same as method above but sender specifies 'mode' value
	/// </summary>
	public static void Send(string name, T arg1, U arg2, V arg3, vp_GlobalEventMode mode)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (arg1 == null)
			throw new ArgumentNullException("arg1");

		if (arg2 == null)
			throw new ArgumentNullException("arg2");

		if (arg3 == null)
			throw new ArgumentNullException("arg3");

		List<vp_GlobalCallback<T, U, V>> list = (List<vp_GlobalCallback<T, U, V>>)m_Callbacks[name];
		if (list != null)
		{
			foreach (vp_GlobalCallback<T, U, V> callback in list.ToArray())
				callback(arg1, arg2, arg3);
			return;
		}

		if (mode == vp_GlobalEventMode.REQUIRE_LISTENER)
			throw vp_GlobalEventInternal.ShowSendException(name);

	}

}


/// <summary>
/// This uses the same registry, for callbacks that return a value.
/// </summary>
public static class vp_GlobalEventReturn<R>
{

	static Hashtable m_Callbacks = vp_GlobalEventInternal.Callbacks;


	/// <summary>
	/// registers a method (callback) for global event with return type R
	/// </summary>
	public static void Register(string name, vp_GlobalCallbackReturn<R> callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallbackReturn<R>> list = (List<vp_GlobalCallbackReturn<R>>)m_Callbacks[name];
		if (list == null)
		{
			list = new List<vp_GlobalCallbackReturn<R>>();
			m_Callbacks.Add(name, list);
		}

		list.Add(callback);

	}


	/// <summary>
	/// unregisters a method (callback) from global event with return type R
	/// </summary>
	public static void Unregister(string name, vp_GlobalCallbackReturn<R> callback)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		if (callback == null)
			throw new ArgumentNullException("callback");

		List<vp_GlobalCallbackReturn<R>> list = (List<vp_GlobalCallbackReturn<R>>)m_Callbacks[name];
		if (list != null)
		{
			list.Remove(callback);
			return;
		}

		throw vp_GlobalEventInternal.ShowUnregisterException(name);

	}


	/// <summary>
	/// sends a global event of name 'name', with one return value of type R
	/// specified in 'mode' by the sender. Normally, the sender will NOT get
	/// an error if the event name is not found (unless the sender specifically
	/// requires a listener by the REQUIRE_LISTENER argument). 'mode' values can be
	/// set both here and in the receiving end; if they are not set by the sender
	/// they will be overridden by any setting of the receiver.
	/// </summary>
	public static R Send(string name)
	{
		return Send(name, vp_GlobalEventMode.DONT_REQUIRE_LISTENER);
	}


	/// <summary>
	/// same as method above but sender specifies 'mode' value
	/// </summary>
	public static R Send(string name, vp_GlobalEventMode mode)
	{

		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException("name");

		List<vp_GlobalCallbackReturn<R>> list = (List<vp_GlobalCallbackReturn<R>>)m_Callbacks[name];
		if (list != null)
		{
			// With several listeners, only the last result is returned and earlier results are
			// discarded. An empty list yields default(R), such as 0 for int or null for a
			// reference type.
			R retval = default(R);
			foreach (vp_GlobalCallbackReturn<R> callback in list.ToArray())
				retval = callback();
			return retval;
		}

		else if (mode == vp_GlobalEventMode.REQUIRE_LISTENER)
			throw vp_GlobalEventInternal.ShowSendException(name);

		// This is also reached when no list exists and a listener is not required.
		return default(R);

	}

}
