/*
 * Static helpers for reversing strings, Fisher-Yates shuffles of lists and strings, stripping
 * digits, and deep copying through binary serialization. The game uses ShuffleList to put a
 * player's answer sequence in random order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;

public class GameConstants
{
    public static string Reverse( string s )
    {
        var charArray = s.ToCharArray();
        Array.Reverse( charArray );
        return new string( charArray );
    }

    public static void ShuffleList<T>(IList<T> list)
    {
        var rnd = new System.Random();
        var n = list.Count;
        // Walks n down from the last index to 1, swapping each slot with a random one in 0..n. For
        // three items, n=2 picks k in 0..2, then n=1 picks k in 0..1. Lists of zero or one item
        // stay as they are.
        while (n > 1)
        {
            n--;
            var k = rnd.Next(n + 1);
            var value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static string ShuffleString( string str )
    {
        var array = str.ToCharArray();
        var rng = new System.Random();
        var n = array.Length;
        while (n > 1)
        {
            n--;
            var k = rng.Next(n + 1);
            var value = array[k];
            array[k] = array[n];
            array[n] = value;
        }

        return new string(array);
    }
    
    /// <summary>
    /// Same shuffle, but it uses the caller's generator, so a seeded Random gives a repeatable
    /// order.
    /// </summary>
    public static string ShuffleString( string str, System.Random rng )
    {
        var array = str.ToCharArray();
        var n = array.Length;
        while (n > 1)
        {
            n--;
            var k = rng.Next(n + 1);
            var value = array[k];
            array[k] = array[n];
            array[n] = value;
        }

        return new string(array);
    }
    
    public static string RemoveNumbersFromString( string s)
    {
        // Removes every digit and every hyphen, so "a-12b" becomes "ab".
        return Regex.Replace(s, @"[\d-]", string.Empty);
    }
    
    public static T DeepClone<T>(T obj)
    {
        using (var ms = new MemoryStream())
        {
            var formatter = new BinaryFormatter();
            formatter.Serialize(ms, obj);
            // Rewinds the stream so Deserialize reads from the start of what was just written.
            ms.Position = 0L;
            return (T) formatter.Deserialize(ms);
        }
    }
}
