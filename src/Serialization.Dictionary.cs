using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lets a Dictionary pass through Unity serialization. Before serializing, the dictionary is copied
/// into parallel key and value lists, and after deserializing it is rebuilt from them, so
/// ToDictionary returns the rebuilt instance.
/// </summary>
[Serializable]
 public class Serialization<TKey, TValue> : ISerializationCallbackReceiver {
     [SerializeField] List<TKey> keys;
     [SerializeField] List<TValue> values;

     Dictionary<TKey, TValue> target;
     public Dictionary<TKey, TValue> ToDictionary() { return target; }

     public Serialization() {
         this.target = new Dictionary<TKey, TValue>();
     }

     public Serialization(Dictionary<TKey, TValue> target) {
         this.target = target;
     }

     public void OnBeforeSerialize() {
         keys = new List<TKey>(target.Keys);
         values = new List<TValue>(target.Values);
     }

     public void OnAfterDeserialize() {
         // Pairs beyond the shorter list are dropped, so 3 keys and 2 values give 2 entries. A
         // repeated key makes Add throw.
         var count = System.Math.Min(keys.Count, values.Count);
         target = new Dictionary<TKey, TValue>(count);
         for (var i = 0; i < count; ++i) {
             target.Add(keys[i], values[i]);
         }
     }
 }
