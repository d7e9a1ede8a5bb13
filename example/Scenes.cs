// The example's scenes, built in code as Unity would load them from scene files.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("Cover", Cover);
        RegisterLevel();
        RegisterShop();
        RegisterGarage();
        RegisterRoads();
    }

    // Each scene file registers its scenes and the prefabs they load.
    static partial void RegisterLevel();
    static partial void RegisterShop();
    static partial void RegisterGarage();
    static partial void RegisterRoads();
}
