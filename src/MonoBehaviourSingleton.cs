using UnityEngine;

/// <summary>
/// You must extend from this class using the curiously recursive template pattern as in
/// public class MyClass : MonoBehaviourSingleton<MyClass>{}
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : class {
	/// <summary>
	/// A quick reference to the object extending. Set in Awake().
	/// </summary>
	/// <value>The instance.</value>
	public static T Instance { get; protected set; }
	
	// Called by Unity before Start. Always call the base version if overridden.
	public virtual void Awake() {
		// The last instance to wake holds Instance. It is null when T is not the subclass's own
		// type.
		Instance = this as T;
	}

	// Called by Unity when the MonoBehaviour/GameObject is destroyed. Alwas call the base version if overridden.
	public virtual void OnDestroy() {
		// Clears Instance whichever instance is destroyed.
		Instance = null;
	}
}
