/*
 * Drives the game for the tests: Do runs each command through Game.Run and joins their output into
 * one string to search, Find and Get look objects up by name, and Field reads fields by
 * reflection. Parallel runs are turned off because every test works on the same static level and
 * time.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Use to drive the start's levels from the tests
static class Play
{
    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Game.Run));
    }

    public static GameObject Find(string name)
    {
        return Level.objects.Find(obj => obj.name == name);
    }

    public static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    // Use to read a script's private value
    public static T Field<T>(object target, string name)
    {
        // A field name that is not declared on the target's own type gives null from GetField, and
        // reading it then throws.
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static PlayerController Player
    {
        get { return Object.FindObjectOfType<PlayerController>(true); }
    }

    public static void Place(string name, float x, float y)
    {
        Find(name).transform.position = new Vector3(x, y);
    }
}
