namespace UnityHelper
{
    // Game-wide state holders: they outlive scene loads unless a subclass says [Persistent(false)].
    [Persistent]
    public abstract class SingletonGO<T> : MonoSingleton<T> where T : SingletonGO<T>
    {
    }
}
