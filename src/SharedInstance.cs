/// <summary>
/// 基类单例。
/// 
/// 目的：
///   实现类的单例。
///   
/// 说明：
///   new T() 需要 public 的构造函数
/// </summary>
/// <typeparam name="T"></typeparam>
public class SharedInstance<T> : UnityEngine.Object where T : new() {
	private static T m_Instance = default(T);
	public static T Instance {
		get {
			// There is no lock, so simultaneous first reads may each construct their own T.
			if (m_Instance == null) {
				m_Instance = new T();
			}
			
			return m_Instance;
		}
	}
}
