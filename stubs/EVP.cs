// Stand-in for the EVP vehicle physics package: no physics here, only what the level switches.
namespace EVP
{
    public class VehicleManager : UnityEngine.Behaviour { }

    public class VehicleNitro : UnityEngine.MonoBehaviour { public static bool boost; }
}
