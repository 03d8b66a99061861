/*
 * Empty IModule implementation that ModuleManager finds and instantiates when it is constructed.
 */
namespace SDK.Scripts.Module
{
    public class BaseModule : IModule
    {
    }
}
