// Stand-in for the Joy-Con library, written for this project: the scene's manager, holding the
// connected Joy-Cons in j.
using System.Collections.Generic;
using UnityEngine;

public class JoyconManager : MonoBehaviour
{
    public static JoyconManager Instance;

    public List<Joycon> j = new List<Joycon>();

    void Awake()
    {
        Instance = this;
    }
}
