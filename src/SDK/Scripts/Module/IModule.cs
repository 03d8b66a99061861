namespace SDK.Scripts.Module
{
    /// <summary>
    /// Marks a kit module; ModuleManager makes one of each class that carries it.
    /// </summary>
    public interface IModule
    {
    }
}
