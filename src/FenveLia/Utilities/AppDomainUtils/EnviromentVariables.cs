/*
 * Copies the process environment variables into a string-keyed Dictionary, casting each
 * non-generic key and value entry to string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenveLia.Utilities.AppDomainUtils
{
    public class EnviromentVariables
    {
        public static Dictionary<string, string> GetEnvironmentVariables()
        {
            return Environment.GetEnvironmentVariables().Cast<System.Collections.DictionaryEntry>().ToDictionary(kvp => (string)kvp.Key, kvp => (string)kvp.Value);
        }
    }
}
