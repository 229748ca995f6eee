// Plain stand-in for the Tenjin analytics SDK (Tenjin, BaseTenjin): nothing is sent, each call is logged.
using System.Collections.Generic;
using UnityEngine;

public class BaseTenjin
{
    public string apiKey { get; private set; }

    public BaseTenjin(string apiKey) { this.apiKey = apiKey; }

    public virtual void Connect()
    {
        Debug.Log("Tenjin: Connect (would send an app open event with API key " + apiKey + ")");
    }
}

public static class Tenjin
{
    private static readonly Dictionary<string, BaseTenjin> s_Instances = new Dictionary<string, BaseTenjin>();

    // One instance per API key, as the SDK keeps.
    public static BaseTenjin getInstance(string apiKey)
    {
        BaseTenjin instance;
        if (!s_Instances.TryGetValue(apiKey ?? "", out instance))
        {
            instance = new BaseTenjin(apiKey);
            s_Instances[apiKey ?? ""] = instance;
        }
        return instance;
    }
}
