/*
 * Builds a module registry at construction time. Every class in the loaded assemblies that
 * implements IModule, directly or through a base class, is created once with its parameterless
 * constructor and kept in _moduleList.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SDK.Scripts.Module
{
    public class ModuleManager
    {
        private List<IModule> _moduleList = new List<IModule>();

        public ModuleManager()
        {
            var types = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes().Where(t => t.GetInterfaces().Contains(typeof(IModule))))
                .ToArray();

            foreach (var item in types)
            {
                if (item.IsClass)
                {
                    var instance = Activator.CreateInstance(item) as IModule;
                    _moduleList.Add(instance);
                }
            }
        }

        /// <summary>
        /// Matches the exact runtime type only. Asking for a base class or an interface finds
        /// nothing and returns default, which is null for reference types.
        /// </summary>
        public T Module<T>()
        {
            foreach (var module in _moduleList)
            {
                if (typeof(T) == module.GetType())
                {
                    return (T)module;
                }
            }
            return default(T);
        }
    }
}
