using UnityEngine;

/// <summary>
/// A MonoBehaviour with one instance in the scene: Instance finds it on first use and keeps it.
/// </summary>
public class SingletonTemplate<T> : MonoBehaviour where T : MonoBehaviour {
	private static T m_Instance;

	public static T Instance {
		get {
			if(m_Instance == null) {
				m_Instance = FindObjectOfType<T>();
			}
			return m_Instance;
		}
	}
}
