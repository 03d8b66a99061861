using System;

namespace SimpleJson
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("simple-json", "1.0.0")]
    public interface IJsonSerializerStrategy {
        /// <summary>
        /// Try to serialize a non primitive object to Json string.
        /// </summary>
        /// <param name="input">Input object</param>
        /// <param name="output">Output json object</param>
        /// <returns>If succeed return true, otherwise return false.</returns>
        bool TrySerializeNonPrimitiveObject(object input, out object output);

        /// <summary>
        /// Deserialize a time to specific type from original Json object value.
        /// </summary>
        /// <param name="value">Json object value.</param>
        /// <param name="type">Specific type.</param>
        /// <returns>Deserialized object</returns>
        object DeserializeObject(object value, Type type);
    }
}
