using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using SDK.Scripts.Utils;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game, as a new process would have it: the scene and the frame loop reset, the game's
/// static state back to its initial values, its own data folder, and Random seeded.
/// </summary>
static class Fresh
{
    /// <summary>Runs a type's static initializer again (reflection's Invoke skips one that has
    /// run).</summary>
    static void Rerun(ConstructorInfo initializer)
    {
        var method = new DynamicMethod("rerun", null, Type.EmptyTypes, typeof(Fresh).Module, true);
        var il = method.GetILGenerator();
        il.Emit(OpCodes.Call, initializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
    }

    public static string Start(int seed = 1, string dataPath = null)
    {
        Host.Reset(false);
        dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Host.SetDataPath(dataPath);
        var game = typeof(GameControl).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition).ToList();
        var shared = game.Where(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(SharedInstance<>))
            .Select(t => t.BaseType);
        foreach (var t in game.Concat(shared))
        {
            foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            }
            if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
        }
        JavaSide.paid = false;
        JavaSide.adShown = true;
        JavaSide.channel = "default";
        UnityEngine.Random.InitState(seed);
        return dataPath;
    }
}
